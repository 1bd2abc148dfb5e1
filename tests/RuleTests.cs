/*
 * Checks the pieces beneath the jobs: the expression evaluator and the generated rule conditions,
 * due-date arithmetic, period parsing, how recipients are stored, trial licence expiry, and
 * failure counting. Most tests build the objects directly. The recipient and failure tests use
 * Helpers.StoredBackupTask, so that reads and writes go through Config.mdb.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DigitalDBA.License;
using DigitalDBA.Notification;
using DigitalDBA.Task;
using DigitalDBA.Utility;
using ExpressionParser;
using Xunit;

namespace DigitalDBA.Tests
{
	/// <summary>
	/// The rules, branches and error paths that the jobs rest on.
	/// </summary>
	public class RuleTests
	{
		[Fact]
		public void TheEvaluatorComparesAndJoins()
		{
			Assert.Equal("true", Evaluator.EvalToString("'Ok'=='Ok'"));
			Assert.Equal("false", Evaluator.EvalToString("'Error'=='Ok'"));
			Assert.Equal("false", Evaluator.EvalToString("'Error'=='Error' AND 2<=1"));
			Assert.Equal("true", Evaluator.EvalToString("'Ok'=='Error' OR 1<=1"));
		}

		[Fact]
		public void AFailureRuleFiresOnTheFirstFailureInARowOnly()
		{
			BackupMDBTask task = new BackupMDBTask("Backup");
			task.Result.ResultValue = TaskResultValue.Error;
			task.FailureCount = 1;
			// Bracketed names are filled in from the task. With FailureCount 1 the comparison is
			// 1<=1 and the result is true; with 2 it is 2<=1 and false, so only the first failure
			// in a row matches.
			string condition = "[ResultValue]=='Error' [AND] [FailureCount]<=1";
			Assert.Equal("true", Evaluator.EvalToString(ExpressionGenerator.GenerateExpr(condition, task)));
			task.FailureCount = 2;
			Assert.Equal("false", Evaluator.EvalToString(ExpressionGenerator.GenerateExpr(condition, task)));
		}

		[Fact]
		public void DueDateIsTheStartTimeThenTheNextWholePeriodAfterNow()
		{
			foreach (ITask task in new ITask[] { new BackupMDBTask("x"), new CheckMDBTask("x"), new CompactMDBTask("x") })
			{
				DateTime start = DateTime.Now.AddHours(1);
				task.TaskSchedule.StartTime = start;
				Assert.Equal(start, task.DueDate);

				// Starting 25 minutes ago and repeating every 10, the marks at +10 and +20 are
				// already past, so +30 is the first one after now.
				start = DateTime.Now.AddMinutes(-25);
				task.TaskSchedule.StartTime = start;
				task.TaskSchedule.Period = TimePeriod.Minutes;
				task.TaskSchedule.Frequency = 10;
				Assert.Equal(start.AddMinutes(30), task.DueDate);

				// Starting 3.5 hours ago and repeating every 2 hours, +2 is past and +4 is due.
				start = DateTime.Now.AddHours(-3.5);
				task.TaskSchedule.StartTime = start;
				task.TaskSchedule.Period = TimePeriod.Hours;
				task.TaskSchedule.Frequency = 2;
				Assert.Equal(start.AddHours(4), task.DueDate);

				start = DateTime.Now.AddDays(-3.5);
				task.TaskSchedule.StartTime = start;
				// Frequency is still 2 from the hours case, so from 3.5 days ago the due date is
				// +4 days.
				task.TaskSchedule.Period = TimePeriod.Days;
				Assert.Equal(start.AddDays(4), task.DueDate);
			}
		}

		[Fact]
		public void AnUnknownPeriodFallsBackToDays()
		{
			// Only the exact spelling maps; lower case and null both give Days.
			Assert.Equal(TimePeriod.Minutes, TimePeriodBuilder.TimePeriod("Minutes"));
			Assert.Equal(TimePeriod.Days, TimePeriodBuilder.TimePeriod("minutes"));
			Assert.Equal(TimePeriod.Days, TimePeriodBuilder.TimePeriod(null));
		}

		[Fact]
		public void RecipientsAreReadBackAsTheyWereWritten()
		{
			BackupMDBTask task = Helpers.StoredBackupTask();
			NotificationRule rule = new NotificationRule();
			rule.TaskID = task.TaskID;
			rule.Recipients = new[] { "a@x.test", " b@y.test" };
			int id = NotificationRuleList.Add(rule);

			// The private static loader re-reads the rules from Config.mdb, so the recipients come
			// from storage and not from the object just added.
			typeof(NotificationRuleList).GetMethod("LoadFromConfigFile", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);

			Assert.Equal(new[] { "a@x.test", " b@y.test" }, NotificationRuleList.GetNotificationRuleByID(id).Recipients);
		}

		[Fact]
		public void ATrialThatHasRunOutIsExpiredAndStopsTheScheduler()
		{
			License.License trial = new License.License("DEMO");
			// Sixteen days ago is past the 15 days a trial gets, so it is expired with 0 days
			// left; starting today leaves 15.
			trial.StartDate = DateTime.Now.AddDays(-16);
			Assert.Equal(LicenseType.Demo, trial.Type);
			Assert.True(trial.Expired);
			Assert.Equal(0, trial.DaysRemaining);
			trial.StartDate = DateTime.Now;
			Assert.False(trial.Expired);
			Assert.Equal(15, trial.DaysRemaining);
			Assert.Equal(LicenseType.Invalid, new License.License("1234").Type);

			string file = Path.Combine(Application.StartupPath, "license.lic");
			byte[] saved = File.ReadAllBytes(file);
			try
			{
				DataSet license = new DataSet();
				license.ReadXml(file);
				// Value2 of the licence's first row gets the encrypted date of sixteen days ago,
				// so the stored trial has run out.
				license.Tables[0].Rows[0]["Value2"] = Encryption64.Encrypt(DateTime.Now.AddDays(-16).ToString(), "LICENSE_ENCRYPTION_KEY");
				license.WriteXml(file);
				Thread manager = new Thread(TaskManager.Run);
				manager.Start();
				// Join returning true means the scheduler thread ended on its own within five
				// seconds.
				Assert.True(manager.Join(5000));
			}
			finally
			{
				// The shipped licence bytes are put back even if the assertions fail, because
				// later tests read the same file.
				File.WriteAllBytes(file, saved);
			}
		}

		[Fact]
		public void ABackupOfAMissingFileCountsAndStoresItsFailures()
		{
			BackupMDBTask task = Helpers.StoredBackupTask();
			int aborted = 0;
			task.Abort += delegate { aborted++; };
			string dir = task.AccessDB.BackupLocation;
			int id = task.AccessDB.MDBID;
			// A new MDB with the same ID but a path to a file that was never made.
			task.AccessDB = new MDB();
			task.AccessDB.MDBID = id;
			task.AccessDB.FilePath = Path.Combine(dir, "Gone.mdb");
			task.AccessDB.BackupLocation = dir;

			task.Execute();
			task.Execute();

			Assert.Equal(2, aborted);
			Assert.Equal(TaskResultValue.Error, task.Result.ResultValue);
			// Each failed run appends the same message with no separator, so two runs give it
			// twice.
			Assert.Equal("Unable to locate the source fileUnable to locate the source file", task.Result.AdditionalInformation);
			// The failure count is stored on the task's row, and two runs leave it at 2.
			Assert.Equal(2, Helpers.Config("SELECT FailureCount FROM Tasks WHERE TaskID = @id", task.TaskID));
		}
	}
}
