/*
 * Appends error entries to error.txt in the application folder. Once the file passes 1,000,000
 * bytes, the next entry overwrites it, so the log restarts instead of growing without limit.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DigitalDBA.Utility
{
	/// <summary>
	/// Summary description for ExceptionLogger.
	/// </summary>
	public class ExceptionLogger
	{
		public ExceptionLogger()
		{						
		}

		/// <summary>
		/// Any failure while writing is swallowed, so it does not propagate into the catch block
		/// that called this.
		/// </summary>
		public static void Log(Exception ex) 
		{
			try 
			{
				string exceptionLogFile = Application.StartupPath + @"\error.txt";
				FileInfo fi = new FileInfo(exceptionLogFile);
				
				StreamWriter writer;
				if (fi.Exists && fi.Length > 1000000) 
				{
					writer = new StreamWriter(exceptionLogFile, false);
				} 
				else 
				{
					writer = new StreamWriter(exceptionLogFile, true);
				}

				using (writer)
				{
					// The stack trace comes first with the timestamp directly after it, then
					// target site, source and message, followed by a blank line.
					writer.WriteLine(ex.StackTrace + DateTime.Now.ToString() + " " + ex.TargetSite + " " + ex.Source + " " + ex.Message + writer.NewLine);
				}
			} 
			catch (Exception) 
			{				
			}
		}

		/// <summary>
		/// Here the writer is opened outside the try, so a failure to open the file reaches the
		/// caller.
		/// </summary>
		public static void Log(string ex) 
		{
			string exceptionLogFile = Application.StartupPath + @"\error.txt";
			FileInfo fi = new FileInfo(exceptionLogFile);
			
			StreamWriter writer;
			if (fi.Exists && fi.Length > 1000000) 
			{
				writer = new StreamWriter(exceptionLogFile, false);
			} 
			else 
			{
				writer = new StreamWriter(exceptionLogFile, true);
			}
			
			try 
			{
				using (writer)
				{
					writer.WriteLine(DateTime.Now.ToString() + " " + ex + writer.NewLine);
				}
			} 
			catch (Exception) 
			{				
			}
		}		
	}
}
