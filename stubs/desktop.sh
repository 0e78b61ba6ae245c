# Stands in for Windows: builds user32's stand-in and makes the registry key HKCU\Control Panel\Desktop
# that Mono keeps under ~/.mono. Source it from the project's root: . stubs/desktop.sh
stubs="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
gcc -shared -fPIC -o "$stubs/libuser32.so" "$stubs/user32.c"
mkdir -p "$HOME/.mono/registry/CurrentUser/control panel/desktop"
export LD_LIBRARY_PATH="$stubs${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
