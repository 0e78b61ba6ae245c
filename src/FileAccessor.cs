/*
 * Persists one line of text in ./data/dirInfo.ini, resolved against the process's working
 * directory, and reads it back. Failures are printed to the console rather than thrown, so callers
 * only ever see an empty string or a silent no-op.
 */
namespace ChangeBackgroundOnTime
{
	using System;
	using System.IO;

	public class FileAccessor{
		
		private static StreamWriter    fw;
		private static StreamReader    fr;
		private static string          iniFile = "./data/dirInfo.ini";
		
		public FileAccessor(){ }
		
		public static void deleteIniFile(){
			try{
				File.Delete(iniFile);
			}
			catch{
				System.Console.WriteLine("Could not delete File:  "+iniFile);
			}
		}

		/// <summary>
		/// Returns the file's first line, or an empty string when the folder or file is missing,
		/// when the read fails, or when the file is empty and ReadLine yields null.
		/// </summary>
		public static string readIniFile(){
			string savedInfo="";

		       if(!Directory.Exists("./data"))
			     return "";
		       if(!File.Exists(iniFile))
			      return "";

			try{
				fr = new StreamReader(iniFile);

				// Read from the file 
				savedInfo=fr.ReadLine();
				// Close the stream
				fr.Close();
			}
			catch{                               
				System.Console.WriteLine("Could not access file for read");          
			}   

			if(savedInfo == null)
				return "";

			return savedInfo;
		}

		public static void writeIniFile(string storeDir){
			if(!Directory.Exists("./data"))
			{
				try{
					Directory.CreateDirectory("./data");
				}catch
				{
					System.Console.WriteLine("Could not create the directory: data");
				}
			}
			try{

			fw= new StreamWriter(iniFile);      
			// Write to the file 
			fw.WriteLine(storeDir);
			// Close the stream
			fw.Close();      
			}catch{                               
				System.Console.WriteLine("Could not access file for write");          
			}              



		}

	}
}
