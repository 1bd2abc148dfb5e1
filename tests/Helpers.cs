using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DigitalDBA.License;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: AssemblyFixture(typeof(DigitalDBA.Tests.FreshProgramFiles))]

namespace DigitalDBA.Tests
{
	/// <summary>
	/// Before any of the program's classes reads them, the test program's folder (the program's
	/// StartupPath here) gets the shipped options.opt and license.lic and a Config.mdb made from
	/// Config.sql; then, as Main does on a first start, the licence becomes the trial.
	/// </summary>
	public class FreshProgramFiles
	{
		public FreshProgramFiles()
		{
			Lay(Application.StartupPath);
			if (LicenseManager.CurrentLicense.Type == LicenseType.Uninitialized)
			{
				LicenseManager.InitializeTrialLicense();
			}
		}

		/// <summary>
		/// The shipped options.opt and license.lic, a Config.mdb made from Config.sql, and no
		/// error.txt, in the program folder dir.
		/// </summary>
		public static void Lay(string dir)
		{
			string fresh = Path.Combine(Application.StartupPath, "fresh");
			File.Copy(Path.Combine(fresh, "options.opt"), Path.Combine(dir, "options.opt"), true);
			File.Copy(Path.Combine(fresh, "license.lic"), Path.Combine(dir, "license.lic"), true);
			File.Delete(Path.Combine(dir, "Config.mdb"));
			File.Delete(Path.Combine(dir, "error.txt"));
			Sql(Path.Combine(dir, "Config.mdb"), File.ReadAllText(Path.Combine(fresh, "Config.sql")));
		}

		/// <summary>
		/// Runs sql on the SQLite file, with @id bound where the sql names it, and returns the first
		/// value.
		/// </summary>
		public static object Sql(string file, string sql, long id = 0)
		{
			using (SqliteConnection conn = new SqliteConnection("Data Source=" + file))
			{
				conn.Open();
				using (SqliteCommand cmd = conn.CreateCommand())
				{
					cmd.CommandText = sql;
					if (sql.Contains("@id"))
					{
						cmd.Parameters.AddWithValue("@id", id);
					}
					return cmd.ExecuteScalar();
				}
			}
		}
	}

	public static class Helpers
	{
		/// <summary>
		/// A fresh folder of the test's own.
		/// </summary>
		public static string NewFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "dba-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// A database file (a SQLite file under the stand-in) with a table of three rows.
		/// </summary>
		public static string NewDatabase(string dir, string name)
		{
			string file = Path.Combine(dir, name);
			FreshProgramFiles.Sql(file, "CREATE TABLE Orders (ID INTEGER); INSERT INTO Orders VALUES (1), (2), (3);");
			return file;
		}

		public static string RandomBytes(string dir, string name)
		{
			string file = Path.Combine(dir, name);
			byte[] bytes = new byte[4096];
			new Random(7).NextBytes(bytes);
			File.WriteAllBytes(file, bytes);
			return file;
		}

		/// <summary>
		/// A value read from Config.mdb, the file itself.
		/// </summary>
		public static long Config(string sql, long id)
		{
			return Convert.ToInt64(FreshProgramFiles.Sql(Path.Combine(Application.StartupPath, "Config.mdb"), sql, id));
		}

		public static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		public static void Call(object owner, string method)
		{
			owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, null);
		}

		/// <summary>
		/// Runs the action, answering each message box it shows; returns their texts.
		/// </summary>
		public static List<string> Answering(DialogResult answer, Action action)
		{
			List<string> texts = new List<string>();
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
				{
					texts.Add(Field<string>(box, "msgbox_text"));
					box.DialogResult = answer;
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Dispose();
			}
			return texts;
		}

		/// <summary>
		/// A backup task of a new database, both stored as the program stores them, which also
		/// hooks the task's events.
		/// </summary>
		public static Task.BackupMDBTask StoredBackupTask()
		{
			string dir = NewFolder();
			MDB mdb = new MDB(NewDatabase(dir, "Sales.mdb"));
			mdb.BackupLocation = dir;
			MDBList.Add(mdb);
			Task.BackupMDBTask task = new Task.BackupMDBTask("Backup");
			task.AccessDB = mdb;
			task.TaskName = "Backup Sales.mdb";
			Task.TaskList.Add(task);
			return task;
		}

		/// <summary>
		/// The database dialog in Add mode, filled for the file with its three tasks on, and OK
		/// clicked, as a user adds a database; returns the stored database.
		/// </summary>
		public static MDB AddDatabase(string file, string backups)
		{
			GUI.AddMDB dialog = new GUI.AddMDB();
			dialog.FormMode = GUI.FormMode.Add;
			dialog.Show();
			Field<TextBox>(dialog, "txtDBFilePath").Text = file;
			Field<TextBox>(dialog, "txtDBName").Text = Path.GetFileName(file);
			Field<TextBox>(dialog, "txtBackupLocation").Text = backups;
			Field<TextBox>(dialog, "txtBackupCopies").Text = "3";
			Field<Button>(dialog, "btnOK").PerformClick();
			return MDBList.MDBs.Cast<MDB>().Last(m => m.FilePath == file);
		}
	}
}
