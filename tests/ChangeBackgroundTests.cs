/*
 * Drives MainForm, InitializeStart, FileAccessor and WindowsBackground from xUnit facts that check
 * labels, the saved file, the wallpaper file and the desktop registry values. Each fact runs after
 * the constructor has moved the process into a fresh directory with sample pictures and deleted
 * any old wallpaper file. The facts change the process current directory and static state, so
 * parallel runs are turned off.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ChangeBackgroundOnTime
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using Xunit;

	// The classes keep static state and FileAccessor works in the current directory, so each test
	// starts in a new temporary directory holding pics/a.jpg, pics/sub/b.jpg and pics/c.txt.
	public class ChangeBackgroundTests{

		/// <summary>
		/// The facts expect the wallpaper to be written to this fixed temporary file, and the
		/// constructor deletes it so each fact sees only what it wrote itself.
		/// </summary>
		private static string wallpaper = Path.GetTempPath()+"wallpaper.bmp";
		private string pictures;

		public ChangeBackgroundTests(){
			// A GUID-named directory per fact keeps the relative pics and data/dirInfo.ini paths
			// from carrying over between facts.
			Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName);
			pictures = Directory.CreateDirectory("pics/sub").Parent.FullName;
			// Both pictures are 4 by 3 pixels, so a wallpaper of that size must come from one of
			// them. Because b.jpg sits in a subfolder and c.txt is text, the expected count of 2
			// includes subfolders and skips non-pictures.
			foreach(string each in new string[]{ "pics/a.jpg", "pics/sub/b.jpg" })
				using(Bitmap picture = new Bitmap(4, 3))
					picture.Save(each, ImageFormat.Jpeg);
			File.WriteAllText("pics/c.txt", "not a picture");
			File.Delete(wallpaper);
		}

		private MainForm startWithSavedFolder(){
			FileAccessor.writeIniFile(pictures);
			MainForm form = new MainForm();
			// Show makes the buttons visible, which PerformClick needs before it raises Click.
			form.Show();
			return form;
		}

		private static string shownTexts(MainForm form){
			string all = "";
			// Controls[0] is the FlowLayoutPanel, the only control MainForm adds to itself. Its
			// labels and buttons are read in the order they were added, one per line.
			foreach(Control each in form.Controls[0].Controls)
				all += each.Text+"\n";
			return all;
		}

		private static void click(MainForm form, string buttonText){
			foreach(Control each in form.Controls[0].Controls)
				if(each.Text == buttonText)
					((Button)each).PerformClick();
		}

		private static void assertWallpaperIsBmpOfAPicture(){
			using(Image written = Image.FromFile(wallpaper)){
				Assert.Equal(ImageFormat.Bmp.Guid, written.RawFormat.Guid);
				Assert.Equal(new Size(4, 3), written.Size);
			}
		}

		[Fact]
		public void startRestoresTheSavedFolderAndCountsItsPictures(){
			using(MainForm form = startWithSavedFolder()){
				Assert.Equal("Change Background On Time", form.Text);
				Assert.Contains("Folder: "+pictures+"\n2 pictures\n", shownTexts(form));
			}
		}

		[Fact]
		public void changeNowWritesTheWallpaperAndItsRegistryStyle(){
			RegistryKey desktop = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop", true);
			// Setting the opposite values first lets the later asserts prove that Change Now wrote
			// WallpaperStyle 2 and TileWallpaper 0, rather than finding old values.
			desktop.SetValue("WallpaperStyle", "0");
			desktop.SetValue("TileWallpaper", "1");
			using(MainForm form = startWithSavedFolder())
				click(form, "Change Now");
			assertWallpaperIsBmpOfAPicture();
			desktop = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop");
			Assert.Equal("2", desktop.GetValue("WallpaperStyle"));
			Assert.Equal("0", desktop.GetValue("TileWallpaper"));
		}

		[Fact]
		public void timerChangesTheWallpaperEveryFifteenMinutes(){
			using(MainForm form = startWithSavedFolder()){
				Timer timer = (Timer)typeof(MainForm).GetField("changeTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				Assert.True(timer.Enabled);
				Assert.Equal(15*60*1000, timer.Interval);
				// Invoking the protected OnTick raises Tick at once, so the fact doesn't wait
				// 900000 ms.
				typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, new object[]{ EventArgs.Empty });
			}
			assertWallpaperIsBmpOfAPicture();
		}

		[Fact]
		public void forgetFolderDeletesTheSavedFolder(){
			using(MainForm form = startWithSavedFolder())
				click(form, "Forget Folder");
			Assert.False(File.Exists("data/dirInfo.ini"));
			Assert.Equal("", FileAccessor.readIniFile());
		}

		[Fact]
		public void missingFolderKeepsThePreviousFolderAndCount(){
			InitializeStart.setCurrentFolder(pictures);
			// The fact expects a folder that doesn't exist to be ignored, leaving the earlier
			// folder and its count of 2.
			InitializeStart.setCurrentFolder(Path.Combine(pictures, "missing"));
			Assert.Equal(pictures, InitializeStart.getCurrentFolder());
			Assert.Equal(2, InitializeStart.getNumFilesInFolder());
		}

		[Fact]
		public void noPictureLeavesTheWallpaperAlone(){
			Assert.False(WindowsBackground.updateBackground(""));
			Assert.False(WindowsBackground.updateBackground(Path.Combine(pictures, "c.txt")));
			// An empty folder gives runBackChange no picture, so no wallpaper file may appear.
			InitializeStart.setCurrentFolder(Directory.CreateDirectory("empty").FullName);
			InitializeStart.runBackChange();
			Assert.False(File.Exists(wallpaper));
		}
	}
}
