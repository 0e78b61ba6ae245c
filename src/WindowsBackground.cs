/*
 * Sets the desktop wallpaper. updateBackground writes stretched, non-tiled display settings to the
 * user's registry, has convertFile re-save the picture as wallpaper.bmp in the temp folder, and
 * then passes that path to SystemParametersInfo.
 */
namespace ChangeBackgroundOnTime
{
	using System;
	using System.Drawing;
	using System.IO;
	using Microsoft.Win32;
	using System.Runtime.InteropServices;

	public class WindowsBackground{
		private const int SPI_SETDESKWALLPAPER = 20;
		private const int SPIF_UPDATEINIFILE   = 0x01;
		private const int SPIF_SENDWININICHANGE= 0x02;
		
		[DllImport("user32.dll", EntryPoint="SystemParametersInfo")]
		static extern IntPtr systemParametersInfo(int uAction,int uParam,string lpvParam,int fuWinIni);

		public WindowsBackground(){ }
		
		public static bool updateBackground(string fileName){
			if(fileName != ""){
			    RegistryKey regKey  = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop",true);
			    // These registry values are written even when the picture later fails to load and
			    // false is returned.
			    regKey.SetValue("WallpaperStyle","2");
			    regKey.SetValue("TileWallpaper","0");
			    regKey.Close();

			    fileName            = convertFile(fileName);
			    if(fileName != null){				
					  // Persists the change and notifies other windows.
					  systemParametersInfo(SPI_SETDESKWALLPAPER,0,fileName,SPIF_UPDATEINIFILE | SPIF_SENDWININICHANGE);
					  return true;
				  }
				  else
					  return false;
			}
			else
				return false;
		}

		private static string convertFile(string myFile){
			Image openedImg=null;
			try{
				openedImg=Image.FromFile(myFile);

			}
			catch{
				System.Console.WriteLine("Could not convert to bmp");
			}

			// Null is returned when loading failed, so updateBackground applies no wallpaper.
			string newFile=Path.GetTempPath()+"wallpaper.bmp";
			if(openedImg!=null){
				openedImg.Save(newFile, System.Drawing.Imaging.ImageFormat.Bmp);
				// Disposing releases the hold that Image.FromFile keeps on the source file.
				openedImg.Dispose();
			}
			return openedImg!=null ? newFile : null;
		}
	}
}
