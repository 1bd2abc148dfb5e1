/*
 * Copies an Access database file into its backup folder, keeps a numbered rotation of earlier
 * copies, and reports the outcome through Status, Result and FailureCount. Execute first shifts
 * existing backups up one number, then copies the source into the _Backup1 slot. Each Status
 * assignment raises the matching Start, Complete or Abort event. DueDate derives the next run time
 * from the task's Schedule, and CompareTo orders tasks by it.
 */
using System;
using System.Collections;
using System.IO;

namespace DigitalDBA.Task
{
	/// <summary>
	/// A Task to backup a MDB file to a certain location
	/// </summary>
	public class BackupMDBTask: ITask, IComparable
	{

		/// <summary>
		/// Constructor 
		/// </summary>
		/// <param name="taskName">Specific name of the task to refer to.</param>
		public BackupMDBTask(string taskName)
		{
			taskname = taskName;
		}


		#region Events
		/// <summary>
		/// Raised when this Task starts to execute
		/// </summary>
		public event EventHandler Start;
		
		/// <summary>
		/// Raised when this Task is completed successfully
		/// </summary>
		public event EventHandler Complete;
		
		/// <summary>
		/// Raised when this Task is aborted
		/// </summary>
		public event EventHandler Abort;
		#endregion
		
		#region Members
		private DateTime duedate;
		private int taskid;
		private string taskname;

		private Schedule taskschedule = new Schedule();

		private MDB accessdb;

		private TaskStatus status = TaskStatus.NotStarted;
		
		private TaskResult result = new TaskResult();

		private ArrayList notificationrules;

		/// <summary>
		/// Counts consecutive failures: a successful run resets it to 0, and each failed run adds
		/// 1.
		/// </summary>
		private int failurecount;

		private bool enabled;
		#endregion


		#region Properties
		public ArrayList NotificationRules
		{
			get 
			{ 
				// Each read builds a new list from NotificationRuleList by TaskID, so a value
				// given to the setter is not what the getter returns.
				return DigitalDBA.Notification.NotificationRuleList.GetNotificationRulesByTaskID(this.TaskID);
			}
			set { notificationrules = value; }
			
		}
		public int TaskID
		{
			get { return taskid; }
			set { taskid = value; }
		}
		#endregion

		#region Methods
		public void Execute()
		{	
			//Attempt to backup the database to its designated location on this machine
			try
			{
				// Rotation runs before Status becomes Started, so a failure here aborts without
				// raising Start. It also frees the _Backup1 slot, which CopyTo needs because
				// CopyTo throws when the target already exists.
				RenamePreviousBackups();

				this.Status = TaskStatus.Started;

				if (AccessDB.PhysicalFile.Exists)
				{
					
					DirectoryInfo backupDirectory = new DirectoryInfo(AccessDB.BackupLocation);

					if (!backupDirectory.Exists)
					{
						backupDirectory.Create();
					}

					//Determine the backup name of the file
					string backupFile = AccessDB.BackupLocation + @"\" + AccessDB.PhysicalFile.Name + "_Backup1.mdb";
					
					AccessDB.PhysicalFile.CopyTo(backupFile);
					failurecount = 0;
					Result.AdditionalInformation = "";
					result.ResultValue = TaskResultValue.Ok;
					this.Status = TaskStatus.Completed;
				}
				else
				{
					failurecount = failurecount + 1;
					// On failure the message is appended rather than replaced, so text from
					// consecutive failed runs accumulates until a successful run clears it.
					Result.AdditionalInformation = Result.AdditionalInformation + "Unable to locate the source file";
					Result.ResultValue = TaskResultValue.Error;
					this.Status = TaskStatus.Aborted;
				}

			}
			catch(Exception e)
			{
				Utility.ExceptionLogger.Log(e);
				failurecount = failurecount + 1;
				Result.AdditionalInformation = Result.AdditionalInformation + e.Message;
				Result.ResultValue = TaskResultValue.Error;
				this.Status = TaskStatus.Aborted;
			}
			finally
			{
				if (this.status == TaskStatus.Started)
				{
					this.Status = TaskStatus.Completed;
				}
			}

			
	
		}	

		private void RenamePreviousBackups()
		{
			// Runs from the highest number down so each file moves into a slot already emptied.
			// With NumberOfBackups 3, _Backup3 moves to _Backup4, then 2 to 3, then 1 to 2.
			for (int i = AccessDB.NumberOfBackups; i > 0 ; i--)
			{
				string originalBackupFile = AccessDB.BackupLocation + @"\" + AccessDB.PhysicalFile.Name + "_Backup" + i + ".mdb";

				string renamedBackupFile = AccessDB.BackupLocation + @"\" + AccessDB.PhysicalFile.Name + "_Backup" + Convert.ToString(i+1) + ".mdb";

				if (File.Exists(originalBackupFile))
				{
					File.Move(originalBackupFile,renamedBackupFile);	
				}
			}

			// Slot NumberOfBackups+1 holds only the copy pushed past the limit. Deleting it caps
			// the kept copies at NumberOfBackups once the new _Backup1 is written.
			string oldBackup = AccessDB.BackupLocation + @"\" + AccessDB.PhysicalFile.Name + "_Backup" + Convert.ToString(AccessDB.NumberOfBackups+1) + ".mdb";

			if (File.Exists(oldBackup))
			{
				//Delete the old one if it exists
				File.Delete(oldBackup);
			}
		}
			

		#endregion
		
		#region Accessor Members

		public string TaskName
		{
			get { return taskname; }
			set { taskname = value; }
			
		}
		
		public MDB AccessDB
		{
			get { return accessdb;}
			set { accessdb = value; }
		}
		
		public Schedule TaskSchedule
		{
			get { return taskschedule; }
			set { taskschedule = value; }
			
		}


		public DateTime DueDate
		{
			get 
			{
				// A StartTime in the future is itself the due date. Otherwise the due date is the
				// first StartTime plus a whole multiple of Frequency periods that falls after now.
				// Example: StartTime 10:00, Frequency 4 hours, now 19:30 gives 9.5 / 4 = 2.375,
				// floored to 2, so due = 10:00 + 4 × 3 = 22:00.
				if (taskschedule.StartTime 
					> System.DateTime.Now)
				{
					duedate = taskschedule.StartTime;
				}
				else
				{
					// A Period other than Days, Hours or Minutes leaves duedate at its previously
					// stored value.
					switch (taskschedule.Period)
					{
						case TimePeriod.Days:
							int days = taskschedule.Frequency;
							TimeSpan dayDifference = System.DateTime.Now - taskschedule.StartTime;
							int daysRatio = (int)(Math.Floor(dayDifference.TotalDays/days));
							duedate = taskschedule.StartTime.AddDays(days*(daysRatio+1));
							break;
						case TimePeriod.Hours :
							int hours = taskschedule.Frequency;
							TimeSpan hourDifference = System.DateTime.Now - taskschedule.StartTime;
							int hoursRatio = (int)(Math.Floor(hourDifference.TotalHours/hours));
							duedate = taskschedule.StartTime.AddHours(hours*(hoursRatio+1));
							break;
						case TimePeriod.Minutes :
							int minutes = taskschedule.Frequency;
							TimeSpan minuteDifference = System.DateTime.Now - taskschedule.StartTime;
							int minutesRatio = (int)(Math.Floor(minuteDifference.TotalMinutes/minutes));
							duedate = taskschedule.StartTime.AddMinutes(minutes*(minutesRatio+1));
							break;
					}
				}
					
				
				return duedate;
			}
			set { duedate = value; }
			
		}
		public TaskStatus Status
		{
			get
			{
				return status;
			}
			set
			{
				// Only Started, Completed and Aborted are stored. Setting any other value, such as
				// NotStarted, is ignored and raises no event.
				switch (value)
				{
					case TaskStatus.Started:
						status = value;
						if (Start != null)
						{
							Start(this,null);						
						}
						break;

					case TaskStatus.Completed:	
						status = value;
						if (Complete != null)
						{
							Complete(this,null);
						}
						break;

					case TaskStatus.Aborted:
						status = value;
						if (Abort != null)
							Abort(this,null);
						break;
				}
			}
		}
		public TaskResult Result
		{
			get { return result; }
			set { result = value; }
			
		}
		public int FailureCount
		{
			get { return failurecount; }
			set { failurecount = value; }
		}
		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}
		#endregion

		public int CompareTo(object obj)
		{
			// Orders tasks by DueDate, which is recomputed from the current time on each call. The
			// argument must be an ITask, or the cast throws.
			return this.DueDate.CompareTo(((ITask)obj).DueDate); 
		}
	}
}
