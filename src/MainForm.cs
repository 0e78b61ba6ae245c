/*
 * Runs the wallpaper changer's window. At construction it reads the saved folder through
 * FileAccessor and passes it to InitializeStart. It then builds a top-down panel of two labels and
 * three buttons, and starts a timer whose ticks call the same routine as Change Now. Picking a new
 * folder updates InitializeStart, rewrites the saved file and refreshes both labels.
 */
namespace ChangeBackgroundOnTime
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// The program's window: restores the saved folder at start, changes the wallpaper every 15
	/// minutes and offers buttons to change or forget the folder and to change the wallpaper now.
	/// </summary>
	public class MainForm : Form{

		private Label folderLabel = new Label();
		private Label countLabel  = new Label();
		private Timer changeTimer = new Timer();

		public MainForm(){
			Text = "Change Background On Time";
			string savedFolder = FileAccessor.readIniFile();
			// An empty string from readIniFile stands for nothing saved, so setCurrentFolder is
			// skipped in that case.
			if(savedFolder != "")
				InitializeStart.setCurrentFolder(savedFolder);

			FlowLayoutPanel panel = new FlowLayoutPanel();
			panel.Dock            = DockStyle.Fill;
			panel.FlowDirection   = FlowDirection.TopDown;
			folderLabel.AutoSize  = true;
			countLabel.AutoSize   = true;
			panel.Controls.Add(folderLabel);
			panel.Controls.Add(countLabel);
			panel.Controls.Add(makeButton("Change Folder...", delegate{ changeFolder(); }));
			panel.Controls.Add(makeButton("Change Now", delegate{ InitializeStart.runBackChange(); }));
			panel.Controls.Add(makeButton("Forget Folder", delegate{ FileAccessor.deleteIniFile(); }));
			Controls.Add(panel);
			// The labels are filled only after the saved folder has been applied, so they show the
			// restored folder and its picture count.
			showFolder();

			// 15 minutes in milliseconds is 15*60*1000 = 900000. The Windows Forms timer raises
			// Tick on the UI thread, so runBackChange runs there, just as it does from the button.
			changeTimer.Interval = 15*60*1000;
			changeTimer.Tick    += delegate{ InitializeStart.runBackChange(); };
			changeTimer.Start();
		}

		[STAThread]
		public static void Main(){
			Application.Run(new MainForm());
		}

		private static Button makeButton(string text, EventHandler onClick){
			Button button   = new Button();
			button.Text     = text;
			button.AutoSize = true;
			button.Click   += onClick;
			return button;
		}

		private void changeFolder(){
			string newFolder = InitializeStart.getFolderFromUser();
			// An empty result counts as no choice, so the current folder, the saved file and the
			// labels change only for a real folder.
			if(newFolder != ""){
				InitializeStart.setCurrentFolder(newFolder);
				FileAccessor.writeIniFile(newFolder);
				showFolder();
			}
		}

		private void showFolder(){
			folderLabel.Text = "Folder: "+InitializeStart.getCurrentFolder();
			countLabel.Text  = InitializeStart.getNumFilesInFolder()+" pictures";
		}
	}
}
