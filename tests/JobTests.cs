/*
 * Drives the program's dialogs, menus and tasks the way a user would, reaching their private
 * controls by reflection through Helpers, then checks Config.mdb, the files on disk or the
 * program's in-memory lists. Each test gets its own temp folder and database file, but all of them
 * share one Config.mdb and the same static lists, such as MDBList, TaskList, NotificationRuleList
 * and Option. Rows left by other tests therefore stay behind, which is why every query filters on
 * the new database's or task's ID. Message boxes are answered by Helpers.Answering, and the texts
 * it collects let a test assert the exact messages shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DigitalDBA.GUI;
using DigitalDBA.Notification;
using DigitalDBA.Task;
using Xunit;

namespace DigitalDBA.Tests
{
	/// <summary>
	/// One test a job, through the program's own classes as the program joins them.
	/// </summary>
	public class JobTests
	{
		/// <summary>
		/// The TaskType text matched in Tasks rows and passed to TaskList.GetTaskByDatabaseAndType
		/// to pick out a database's backup task.
		/// </summary>
		private const string Backup = "DigitalDBA.Task.BackupMDBTask";

		[Fact]
		public void AddDatabaseStoresItWithItsThreeTasksAndSixRules()
		{
			string dir = Helpers.NewFolder();
			MDB mdb = Helpers.AddDatabase(Helpers.NewDatabase(dir, "Sales.mdb"), dir);

			// Each count is narrowed to this MDBID, because earlier tests leave their own rows in
			// the shared Config.mdb.
			Assert.Equal(1, Helpers.Config("SELECT COUNT(*) FROM MDBs WHERE MDBID = @id AND DBName = 'Sales.mdb'", mdb.MDBID));
			Assert.Equal(3, Helpers.Config("SELECT COUNT(*) FROM Tasks WHERE DbID = @id", mdb.MDBID));
			// Rules belong to tasks rather than to databases, so the join through Tasks counts
			// only the rules of this database's tasks.
			Assert.Equal(6, Helpers.Config("SELECT COUNT(*) FROM NotificationRules r JOIN Tasks t ON r.TaskID = t.TaskID WHERE t.DbID = @id", mdb.MDBID));
		}

		[Fact]
		public void EditDatabaseStoresANewNameAndFrequency()
		{
			string dir = Helpers.NewFolder();
			MDB mdb = Helpers.AddDatabase(Helpers.NewDatabase(dir, "Sales.mdb"), dir);

			// Reopening the stored MDB in Edit mode lets OK update its existing rows instead of
			// adding new ones.
			AddMDB dialog = new AddMDB(mdb);
			dialog.FormMode = FormMode.Edit;
			dialog.Show();
			Helpers.Field<TextBox>(dialog, "txtDBName").Text = "Orders";
			Helpers.Field<TextBox>(dialog, "txtBackupFrequency").Text = "4";
			Helpers.Field<Button>(dialog, "btnOK").PerformClick();

			Assert.Equal(1, Helpers.Config("SELECT COUNT(*) FROM MDBs WHERE MDBID = @id AND DBName = 'Orders'", mdb.MDBID));
			// The frequency box is checked against the backup task's row only.
			Assert.Equal(4, Helpers.Config("SELECT Frequency FROM Tasks WHERE DbID = @id AND TaskType = '" + Backup + "'", mdb.MDBID));
		}

		[Fact]
		public void RemoveDatabaseTakesItAndItsTasksAway()
		{
			string dir = Helpers.NewFolder();
			MDB mdb = Helpers.AddDatabase(Helpers.NewDatabase(dir, "Sales.mdb"), dir);
			frmMain main = new frmMain();
			main.Show();
			// With no row selected, Edit and Remove must do nothing and show no message box, so
			// the answered list stays empty.
			Assert.Empty(Helpers.Answering(DialogResult.Yes, delegate
			{
				Helpers.Field<MenuItem>(main, "contextMenuItemEditDB").PerformClick();
				Helpers.Field<MenuItem>(main, "contextMenuItemRemoveDb").PerformClick();
			}));
			// Rows carry the MDBID as their first column's text, so this picks out the new
			// database's row.
			Helpers.Field<ListView>(main, "lvDatabases").Items.Cast<ListViewItem>().Single(i => i.Text == mdb.MDBID.ToString()).Selected = true;

			Assert.Equal(new[] { "Are you sure you want to remove this database?" }, Helpers.Answering(DialogResult.Yes, delegate
			{
				Helpers.Field<MenuItem>(main, "contextMenuItemRemoveDb").PerformClick();
			}));
			main.Close();

			// Removal is checked in three places: the in-memory list, the MDBs and Tasks rows, and
			// the tasks loaded in TaskList.
			Assert.Null(MDBList.GetMDBByID(mdb.MDBID));
			Assert.Equal(0, Helpers.Config("SELECT COUNT(*) FROM MDBs WHERE MDBID = @id", mdb.MDBID));
			Assert.Equal(0, Helpers.Config("SELECT COUNT(*) FROM Tasks WHERE DbID = @id", mdb.MDBID));
			Assert.DoesNotContain(TaskList.Tasks.Cast<ITask>(), t => t.AccessDB != null && t.AccessDB.MDBID == mdb.MDBID);
		}

		[Fact]
		public void TestConnectionTellsAGoodDatabaseFromACorruptOne()
		{
			string dir = Helpers.NewFolder();
			AddMDB dialog = new AddMDB();
			dialog.Show();
			// The copies box is filled as Helpers.AddDatabase fills it before the connection is
			// tested.
			Helpers.Field<TextBox>(dialog, "txtBackupCopies").Text = "3";
			Helpers.Field<TextBox>(dialog, "txtDBFilePath").Text = Helpers.NewDatabase(dir, "Sales.mdb");
			// The button's PerformClick method group serves directly as the Action that Answering
			// runs.
			Assert.Equal(new[] { "The connection test SUCCEEDED!" }, Helpers.Answering(DialogResult.OK, Helpers.Field<Button>(dialog, "btnTestConnection").PerformClick));

			// Random bytes are not a database, so the open fails and the dialog reports it.
			Helpers.Field<TextBox>(dialog, "txtDBFilePath").Text = Helpers.RandomBytes(dir, "Bad.mdb");
			Assert.StartsWith("Unable to complete the connection.", Helpers.Answering(DialogResult.OK, Helpers.Field<Button>(dialog, "btnTestConnection").PerformClick).Single());
			Helpers.Field<TabControl>(dialog, "tabControl1").SelectedIndex = 2;
			// The third tab's Execute runs against the same bad file, and only the start of its
			// message is checked.
			Assert.StartsWith("An error occurred.", Helpers.Answering(DialogResult.OK, Helpers.Field<Button>(dialog, "btnExecute").PerformClick).Single());
			dialog.Close();
		}

		[Fact]
		public void BackupCopiesTheFileAndKeepsNumberOfBackups()
		{
			string dir = Helpers.NewFolder();
			MDB mdb = new MDB(Helpers.NewDatabase(dir, "Sales.mdb"));
			// The bk folder does not exist beforehand, so the task has to create it before
			// copying.
			mdb.BackupLocation = Path.Combine(dir, "bk");
			mdb.NumberOfBackups = 2;
			BackupMDBTask task = new BackupMDBTask("Backup");
			task.AccessDB = mdb;
			int completed = 0;
			task.Complete += delegate { completed++; };

			task.Execute();
			task.Execute();
			// With NumberOfBackups at 2, the runs make Backup1 and then Backup2, and the third run
			// adds no Backup3; Complete still fires for every run.
			task.Execute();

			Assert.Equal(3, completed);
			Assert.True(File.Exists(Path.Combine(dir, "bk", "Sales.mdb_Backup1.mdb")));
			Assert.True(File.Exists(Path.Combine(dir, "bk", "Sales.mdb_Backup2.mdb")));
			Assert.False(File.Exists(Path.Combine(dir, "bk", "Sales.mdb_Backup3.mdb")));
		}

		[Fact]
		public void CompactReplacesTheFileWithACompactedCopyOrAborts()
		{
			string dir = Helpers.NewFolder();
			string file = Helpers.NewDatabase(dir, "Sales.mdb");
			// A 500000-byte blob that is inserted and then dropped leaves free pages behind, so
			// the file is larger than its live data and a compacted copy must come out smaller.
			FreshProgramFiles.Sql(file, "CREATE TABLE Waste (B BLOB); INSERT INTO Waste VALUES (zeroblob(500000)); DROP TABLE Waste;");
			long size = new FileInfo(file).Length;
			MDB mdb = new MDB(file);
			mdb.BackupLocation = Path.Combine(dir, "bk");
			CompactMDBTask task = new CompactMDBTask("Compact");
			task.AccessDB = mdb;
			int completed = 0;
			task.Complete += delegate { completed++; };

			task.Execute();

			Assert.Equal(1, completed);
			Assert.Equal(TaskResultValue.Ok, task.Result.ResultValue);
			// Compacting first leaves a numbered backup copy of the original in BackupLocation.
			Assert.True(File.Exists(Path.Combine(dir, "bk", "Sales.mdb_Backup1.mdb")));
			Assert.True(new FileInfo(file).Length < size);
			// COUNT comes back from SQLite as a long, hence 3L; the three Orders rows must survive
			// the compact.
			Assert.Equal(3L, FreshProgramFiles.Sql(file, "SELECT COUNT(*) FROM Orders"));

			CompactMDBTask bad = new CompactMDBTask("Compact");
			bad.AccessDB = new MDB(Helpers.RandomBytes(dir, "Bad.mdb"));
			bad.AccessDB.BackupLocation = mdb.BackupLocation;
			int aborted = 0;
			bad.Abort += delegate { aborted++; };
			// A file that cannot be opened aborts the task once instead of completing it.
			bad.Execute();
			Assert.Equal(1, aborted);
			Assert.Equal(TaskStatus.Aborted, bad.Status);
		}

		[Fact]
		public void TheSchedulerRunsADueEnabledTaskOnceAndNotADisabledOne()
		{
			// The worker and the scheduler run on threads of their own, as in the program, and are
			// aborted at the end.
			Thread worker = new Thread(DBA.Run);
			Thread manager = new Thread(TaskManager.Run);
			worker.Start();
			manager.Start();

			// First a hundred stored tasks are read again and again, as each edit reads them,
			// while the scheduler walks them.
			BackupMDBTask stored = Helpers.StoredBackupTask();
			// The recursive CTE counts i from 1 to 99, giving 99 disabled rows that, with the
			// stored task, make the hundred tasks.
			FreshProgramFiles.Sql(Path.Combine(Application.StartupPath, "Config.mdb"), "WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 99) INSERT INTO Tasks (TaskName, TaskType, DbID, Frequency, Period, StartDate, StartTime, FailureCount, Enabled) SELECT 'Backup ' || i, '" + Backup + "', @id, 1, 'Days', '2026-01-01 00:00:00', '2026-01-01 02:00:00', 0, 0 FROM n", stored.AccessDB.MDBID);
			for (DateTime end = DateTime.Now.AddSeconds(4); DateTime.Now < end; )
			{
				TaskList.LoadFromConfigFile();
			}
			MDBList.RemoveMDB(stored.AccessDB);
			// After the database is removed, the task list is loaded once more before the timed
			// part begins.
			TaskList.LoadFromConfigFile();

			string dir = Helpers.NewFolder();
			MDB mdb = new MDB(Helpers.NewDatabase(dir, "Sales.mdb"));
			mdb.BackupLocation = dir;
			int[] runs = new int[2];
			BackupMDBTask[] tasks = new BackupMDBTask[2];
			for (int i = 0; i < 2; i++)
			{
				// The loop variable is copied so that each Complete handler counts into its own
				// slot; capturing i directly would leave every handler seeing i at 2, past the end
				// of runs.
				int n = i;
				tasks[i] = new BackupMDBTask("Backup");
				tasks[i].AccessDB = mdb;
				tasks[i].Enabled = i == 0;
				tasks[i].TaskSchedule.Period = TimePeriod.Minutes;
				tasks[i].TaskSchedule.Frequency = 1;
				// Both tasks fall due two seconds from now and then once a minute.
				tasks[i].TaskSchedule.StartTime = DateTime.Now.AddSeconds(2);
				tasks[i].Complete += delegate { runs[n]++; };
				TaskList.Tasks.Add(tasks[i]);
			}
			// Six seconds is past the first due time at 2 s but far short of the next one at 62 s,
			// so an enabled task runs exactly once.
			Thread.Sleep(6000);
			manager.Abort();
			worker.Abort();
			// The tasks are taken out of the shared list so that later tests do not see them.
			TaskList.Tasks.Remove(tasks[0]);
			TaskList.Tasks.Remove(tasks[1]);

			Assert.Equal(1, runs[0]);
			Assert.Equal(0, runs[1]);
		}

		[Fact]
		public void TheEndOfATaskAndTheTestButtonMailTheRecipients()
		{
			using (SmtpListener smtp = new SmtpListener())
			{
				Option.ServerType = MailServerType.SMTP;
				Option.SMTPServerAddress = "127.0.0.1";
				// The listener binds to a port the system chooses, and the program is pointed at
				// it through Option.
				Option.SMTPServerPort = smtp.Port.ToString();
				BackupMDBTask task = Helpers.StoredBackupTask();
				NotificationRuleBuilder.Task = task;
				NotificationRuleBuilder.TaskResult = TaskResultValue.Ok;
				NotificationRule rule = NotificationRuleBuilder.Build();
				rule.Enabled = true;
				// The second address is given with a leading space.
				rule.Recipients = new[] { "a@x.test", " b@y.test" };
				NotificationRuleList.Add(rule);

				task.Execute();

				Assert.Equal(new[] { "a@x.test", "b@y.test" }, smtp.Recipients);
				// A single message goes to both recipients of the rule.
				Assert.Contains("Subject: Digital DBA Notification - *OK*", smtp.Messages.Single());

				AddMDB dialog = new AddMDB();
				dialog.Show();
				Helpers.Field<TabControl>(dialog, "tabControl1").SelectedIndex = 1;
				Helpers.Field<TextBox>(dialog, "txtBackupNotifySuccess").Text = "c@x.test, d@y.test";
				// The test button mails the comma-separated list. The listener keeps adding to the
				// same lists, so the two new addresses follow the first two and the test mail is
				// the last message.
				Helpers.Field<Button>(dialog, "btnBackupNotifySuccess").PerformClick();
				dialog.Close();

				Assert.Equal(new[] { "a@x.test", "b@y.test", "c@x.test", "d@y.test" }, smtp.Recipients);
				Assert.Contains("Subject: Test Notification", smtp.Messages.Last());
			}
		}

		[Fact]
		public void OptionsDialogWritesTheSettings()
		{
			SetOption dialog = new SetOption();
			dialog.Show();
			Helpers.Field<TextBox>(dialog, "txtSMTPServerPort").Text = "2526";
			Helpers.Field<ComboBox>(dialog, "cboMailServerType").SelectedItem = MailServerType.SMTP;
			Helpers.Field<Button>(dialog, "btnOK").PerformClick();

			Option.SMTPServerPort = "25";
			Option.ServerType = MailServerType.BuiltIn;
			// The in-memory values are set to something else first, so matching values after
			// Refresh prove they were read back from options.opt.
			Option.Refresh();
			Assert.Equal("2526", Option.SMTPServerPort);
			Assert.Equal(MailServerType.SMTP, Option.ServerType);
		}

		[Fact]
		public void LicenceDialogRefusesAnInvalidKey()
		{
			string file = Path.Combine(Application.StartupPath, "license.lic");
			byte[] before = File.ReadAllBytes(file);
			EnterLicense dialog = new EnterLicense();
			dialog.Show();
			Helpers.Field<TextBox>(dialog, "txtLicenseKey").Text = "1234";

			Assert.Equal(new[] { "Invalid license key." }, Helpers.Answering(DialogResult.OK, Helpers.Field<Button>(dialog, "btnOK").PerformClick));
			dialog.Close();
			// Byte equality shows a refused key leaves license.lic untouched.
			Assert.Equal(before, File.ReadAllBytes(file));
		}

		[Fact]
		public void MainWindowListsDatabasesAndTasksAndDisablesATask()
		{
			string dir = Helpers.NewFolder();
			// The row is written straight into Config.mdb with a path whose file is never made.
			FreshProgramFiles.Sql(Path.Combine(Application.StartupPath, "Config.mdb"), "INSERT INTO MDBs (DBName, FilePath, Secure, DBSecurity, ZipBackup, AutoRepair, NumberOfBackups) VALUES ('Gone', '" + Path.Combine(dir, "Gone.mdb") + "', 0, 0, 0, 0, 3)");
			MDB mdb = Helpers.AddDatabase(Helpers.NewDatabase(dir, "Sales.mdb"), dir);
			ITask backup = TaskList.GetTaskByDatabaseAndType(mdb, Backup);
			frmMain main = new frmMain();
			main.Show();
			ListView databases = Helpers.Field<ListView>(main, "lvDatabases");

			// A database whose file has gone is listed, and so are those after it.
			Assert.Contains(databases.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "Gone");
			Assert.Contains(databases.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "Sales.mdb" && i.Text == mdb.MDBID.ToString());

			// Sorted by name, descending, and read again, each row keeps its own name.
			for (int click = 0; click < 2; click++)
			{
				// The handler is private, so it is invoked by reflection with column 1, the name
				// column.
				typeof(frmMain).GetMethod("lvDatabases_ColumnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { databases, new ColumnClickEventArgs(1) });
			}
			MDBList.UpdateMDB(mdb);
			// Every row's name cell must match the MDB found by its ID cell, so sorting must not
			// split IDs from names.
			Assert.All(databases.Items.Cast<ListViewItem>(), i => Assert.Equal(MDBList.GetMDBByID(Convert.ToInt32(i.Text)).DBName, i.SubItems[1].Text));

			ListViewItem row = Helpers.Field<ListView>(main, "lvTasks").Items.Cast<ListViewItem>().Single(i => i.Text == backup.TaskID.ToString());
			Assert.Equal("Backup Sales.mdb", row.SubItems[1].Text);
			Helpers.Field<MenuItem>(main, "menuItemSTasks").PerformClick();
			row.Selected = true;
			// DisableTask is private and is called by reflection; it shows no message box.
			Assert.Empty(Helpers.Answering(DialogResult.OK, delegate { Helpers.Call(main, "DisableTask"); }));
			main.Close();

			Assert.Equal(0, Helpers.Config("SELECT Enabled FROM Tasks WHERE TaskID = @id", backup.TaskID));
		}
	}
}
