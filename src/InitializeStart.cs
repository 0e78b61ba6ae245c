/*
 * Holds a static list of .jpg paths found under a chosen folder and picks one of them as the
 * desktop wallpaper. setCurrentFolder must run before runBackChange does anything, since the list
 * starts empty. It rebuilds the list from that folder and, while recursive is true, from every
 * subfolder beneath it.
 */
namespace ChangeBackgroundOnTime
{
  using System.IO;
  using System.ComponentModel;
  using Microsoft.Win32;
  using System.Collections;
  using System.Windows.Forms;

  public class InitializeStart{
	
	private static string currentFolder  = "Previous Directory no long exists"; 
	private static ArrayList fileNames   =  new ArrayList();
	private static int       currNumFiles=  0;
	private static string    fileToUse;
	private static bool      recursive   = true;

	public InitializeStart(){}

	public static void runBackChange(){
		// An empty list, as before any folder is set, leaves the wallpaper unchanged.
		if(fileNames != null && fileNames.Count != 0){
			fileToUse=RandomGenerator.getRandFileInDir(fileNames);
			if(fileToUse != "")
				WindowsBackground.updateBackground(fileToUse);
		}
	}

	/// <summary>
	/// Appends to the shared list, without clearing it, the .jpg files of each subfolder depth
	/// first, but not those of pathToSearch itself. For A/a.jpg, A/B/b.jpg and A/B/C/c.jpg,
	/// setCurrentFolder adds a.jpg and this adds b.jpg then c.jpg, giving 3 files.
	/// </summary>
	public static void getFilesRecursive(string pathToSearch){
	    if(pathToSearch != "" && Directory.Exists(pathToSearch)){
		    string[] subDirectories = Directory.GetDirectories(pathToSearch);
		    foreach(string eachSub in subDirectories){
			    string[] jpgFiles= Directory.GetFiles(eachSub,"*.jpg");
			    foreach(string eachFile in jpgFiles)
				    fileNames.Add(eachFile);
		      getFilesRecursive(eachSub);
		   }
		}
	}

	public static int getNumFilesInFolder(){
		return currNumFiles;
	}

	//this function opens a windows dialog box and returns the folder
	//the user chooses
	public static string getFolderFromUser(){
		FolderBrowserDialog openDialog = new FolderBrowserDialog();
		openDialog.ShowNewFolderButton = false;
		openDialog.Description = "Please designate where to look for pictures";
		if(openDialog.ShowDialog() == DialogResult.OK)
			return openDialog.SelectedPath;
	    
	    	return "";
	}

	//currentFolder is set if the user utilizes the option within the 
	//application to change the folder
	public static string getCurrentFolder(){
		return currentFolder;
	}



	public static void setCurrentFolder(string newCurrentFolder){
    if(Directory.Exists(newCurrentFolder)){
		    currentFolder = newCurrentFolder;
		    fileNames     = new ArrayList(Directory.GetFiles(newCurrentFolder,"*.jpg"));
		    if(recursive)
				  getFilesRecursive(currentFolder);

		    currNumFiles  = fileNames.Count;
		  }
	}
  }
}
