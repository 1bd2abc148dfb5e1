using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DigitalDBA.Utility;
using Xunit;

namespace DigitalDBA.Tests
{
	public class StartTests
	{
		/// <summary>
		/// The program started on the shipped files, in a folder of its own: Main turns the
		/// Uninitialized licence into the 15-day trial and the option file gets its defaults.
		/// </summary>
		[Fact]
		public void FirstStartBeginsTheTrialAndInitializesTheOptions()
		{
			string dir = Helpers.NewFolder();
			foreach (string file in Directory.GetFiles(Application.StartupPath))
			{
				File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
			}
			FreshProgramFiles.Lay(dir);
			ProcessStartInfo start = new ProcessStartInfo("mono", "DigitalDBA.exe");
			start.WorkingDirectory = dir;
			start.UseShellExecute = false;
			using (Process program = Process.Start(start))
			{
				for (int i = 0; i < 100 && !File.ReadAllText(Path.Combine(dir, "options.opt")).Contains("<Initialized>True"); i++)
				{
					Thread.Sleep(200);
				}
				program.Kill();
			}
			Assert.Contains("<Initialized>True", File.ReadAllText(Path.Combine(dir, "options.opt")));
			string license = File.ReadAllText(Path.Combine(dir, "license.lic"));
			Assert.Contains("<Value1>" + Encryption64.Encrypt("DEMO", "LICENSE_ENCRYPTION_KEY") + "</Value1>", license);
			Assert.False(File.Exists(Path.Combine(dir, "error.txt")));
		}
	}
}
