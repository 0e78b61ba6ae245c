/*
 * Chooses a random element of a list of file paths using one shared Random instance.
 */
namespace ChangeBackgroundOnTime
{
	using System;
	using System.Collections;
	using System.Threading;

	public class RandomGenerator{
		private static  Random    myRand = new Random();
		public RandomGenerator(){}

		public static string getRandFileInDir(ArrayList fileList){
			if(fileList != null)
				return (string) fileList[getRandomLowerThan(fileList.Count)];

			return "";
		}

		private static int getRandomLowerThan(int num){			
			int retVal=0;
			//used to "ensure" the next randomNumber 
			Thread.Sleep(1);
			if(myRand != null)
				retVal=myRand.Next(0,num);

			return retVal;
		}
    }
}
