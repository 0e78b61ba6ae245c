/* Stands in for Windows' user32.dll: SystemParametersInfo only prints the call and reports success. */
#include <stdio.h>

int SystemParametersInfo(int action, int param, const char *path, int flags){
	fprintf(stderr, "SystemParametersInfo(%d, %d, %s, %d)\n", action, param, path ? path : "(null)", flags);
	return 1;
}
