/*
 * Compacts and repairs the task's Access database in three steps. It first runs a BackupMDBTask,
 * then launches JetComp.exe from the application folder to write a repaired copy, and finally
 * copies that copy over the original when the backup reported Ok. Progress is reported through the
 * Status property, whose setter raises Start, Complete or Abort; TaskList subscribes notification
 * and TaskManager handlers to the last two. DueDate recomputes the next run from the Schedule on
 * each read, and CompareTo orders tasks by it so TaskList can sort them. AccessDB must be set
 * before Execute, which dereferences it throughout.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections;
using System.Windows.Forms;
using System.Data.OleDb;
using DigitalDBA.Notification;
using DigitalDBA;

namespace DigitalDBA.Task
{
	/// <summary>
	/// Summary description for CompactMDBTask.
	/// </summary>
	public class CompactMDBTask : ITask
	{
		#region Private Variables
		
		private DateTime duedate;
		private int	taskid;
		private string taskname;
		private MDB	accessdb;		
		/// <summary>
		/// Starts with Schedule's defaults, every 5 days from the moment of construction, until a
		/// loader or caller edits or replaces it.
		/// </summary>
		private Schedule taskschedule = new Schedule();
		private ArrayList notificationrules;		
		/// <summary>
		/// Set directly rather than through Status, so no event fires for the initial value.
		/// </summary>
		private TaskStatus status = TaskStatus.NotStarted;
		private TaskResult result = new TaskResult();
		private int failurecount;
		private bool enabled;
		#endregion

		#region Constructor
		
		public CompactMDBTask(string taskName)
		{
			taskname = taskName;
		}
		
		#endregion

		#region Events

		public event System.EventHandler Start;
		public event System.EventHandler Complete;
		public event System.EventHandler Abort;
        
		#endregion Events

		#region Properties

		public System.Collections.ArrayList NotificationRules
		{
			// The getter ignores the stored list and looks the rules up by TaskID on every read,
			// so TaskID must be assigned first.
			get {return DigitalDBA.Notification.NotificationRuleList.GetNotificationRulesByTaskID(this.TaskID);}
			set {notificationrules = value;}
		}

		public int TaskID
		{
			get {return taskid;}
			set {taskid = value;}
		}
			
		#endregion Properties
		
		public void Execute()
		{
			try
			{		
				// Going through the property raises Start before any work begins.
				Status = TaskStatus.Started;										
				
				// Backup the mdb file first				
				BackupMDBTask backup = new BackupMDBTask("Backup");
				// The backup runs to completion before compaction. Its result is checked only
				// after JetComp succeeds, and it decides whether the original is overwritten.
				backup.AccessDB = this.AccessDB;
				backup.Execute();

				string jetCompFile = Application.StartupPath +  "\\JetComp.exe";
				string jetDBFormat = "v4";
				string sourceMDB = this.AccessDB.PhysicalFile.FullName;
				// Components are not zero-padded: 9:05:07 ends in _9_5_7, so stamps differ per
				// second but do not sort as text.
				string timeStamp = DateTime.Now.Year.ToString() + "_" + DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString() + "_" + DateTime.Now.Second.ToString();
				// The repaired copy sits beside the original, so data.mdb becomes
				// data.mdb_Repaired_<stamp>.mdb.
				string outputMDB = this.AccessDB.PhysicalFile.FullName + "_Repaired_" + timeStamp + ".mdb";												
				
				// Both paths are wrapped in quotes so spaces in folder names survive as single
				// arguments.
				string args = "-src: \"" + sourceMDB + "\" -dest: \"" + outputMDB + "\" -" + jetDBFormat;
				// Workgroup credentials and the database password are appended only when the MDB's
				// flags call for them, each quoted through QuoteArgument.
				if (this.AccessDB.Secure)
				{
					args = args + " -u " + QuoteArgument(this.AccessDB.WorkGroupUser);
					args = args + " -p " + QuoteArgument(this.AccessDB.WorkGroupUserPassword);
					args = args + " -y " + QuoteArgument(this.AccessDB.WorkGroupFile);
				}
				if (this.AccessDB.DBSecurity)
				{
					args = args + " -w " + QuoteArgument(this.AccessDB.DBPassword);
				}

				ProcessStartInfo psi = new ProcessStartInfo();
				psi.FileName = jetCompFile;
				psi.Arguments = args;
				// WaitForExit blocks this thread until JetComp ends; ExitCode must be read before
				// Close releases the process.
				Process jetComp = Process.Start(psi);
				jetComp.WaitForExit();
				int exitCode = jetComp.ExitCode;
				jetComp.Close();

				// Check to see if the JetComp routine was successful
				// If not abort the task
				if (exitCode != 0)
					throw new System.ApplicationException("Unsuccessful attempt to compact and repair database");
				
													
				// Now copy the repaired mdb back over the original mdb file if the backup procedure was successful
				if (backup.Result.ResultValue == TaskResultValue.Ok)
				{	
					// Overwrites the original file in place, then removes the temporary repaired
					// copy.
					File.Copy(outputMDB, this.AccessDB.PhysicalFile.FullName, true);
					File.Delete(outputMDB);
					// A success clears the failure counter and any message left by earlier failed
					// runs.
					failurecount = 0;
					Result.AdditionalInformation = "";
					Result.ResultValue = TaskResultValue.Ok;
					// Assigned to the field only; the finally block raises Complete once the try
					// block has finished.
					status = TaskStatus.Completed;
				}
				else
				{
					throw new System.ApplicationException("Unsuccessful backup");
				}
			} 
			catch (Exception e)
			{
				DigitalDBA.Utility.ExceptionLogger.Log(e);	
				failurecount++;
				// Appends rather than replaces, so messages from consecutive failures build up
				// until the next success clears them.
				Result.AdditionalInformation += e.Message;
				Result.ResultValue = TaskResultValue.Error;
				// Raises Abort, whose TaskManager handler writes the task back through
				// TaskList.Update.
				Status = TaskStatus.Aborted;
			}
			finally
			{
				if (status == TaskStatus.Completed)
					Status = TaskStatus.Completed;
			}
		}		

		private static string QuoteArgument(string value)
		{
			if (value == null)
				value = "";
			// Wraps the value in double quotes and backslash-escapes inner quotes, so ab"c becomes
			// "ab\"c", and null becomes an empty quoted pair.
			return "\"" + value.Replace("\"", "\\\"") + "\"";
		}

		#region ITask Implementation
		
		public string TaskName
		{
			get {return taskname;}
			set {taskname = value;}
		}

		public MDB AccessDB
		{
			get {return accessdb;}
			set {accessdb = value;}
		}										

		public Schedule TaskSchedule
		{
			get {return taskschedule;}
			set {taskschedule = value;}
		}

		public DateTime DueDate
		{
			get 
			{
				// If the starttime of the schedule is greater than now then that's the duedate
				if (taskschedule.StartTime>DateTime.Now)
				{
					// A start time still in the future is itself the first due date.
					duedate = taskschedule.StartTime;					
				}
				else
				{
					// Otherwise the due date is the first whole multiple of Frequency periods
					// after now, counted from StartTime.
					int interval;
					TimeSpan timeelapsed;
					int nexttimeinterval;

					// A Period outside these three cases leaves the previously stored duedate
					// unchanged.
					switch(taskschedule.Period)
					{
						case TimePeriod.Days:
							interval = taskschedule.Frequency;
							timeelapsed = DateTime.Now - taskschedule.StartTime;
							// With Frequency 5 and StartTime 12 days ago, 12/5 = 2.4 floors to 2,
							// so the due date is StartTime plus 15 days, which is 3 days from now.
							nexttimeinterval = (int) Math.Floor(timeelapsed.TotalDays/interval);							
							duedate = taskschedule.StartTime.AddDays(interval*(nexttimeinterval+1));
							break;
						case TimePeriod.Hours:
							interval = taskschedule.Frequency;
							timeelapsed = DateTime.Now - taskschedule.StartTime;
							nexttimeinterval = (int) Math.Floor(timeelapsed.TotalHours/interval);							
							duedate = taskschedule.StartTime.AddHours(interval*(nexttimeinterval+1));
							break;
						case TimePeriod.Minutes:
							interval = taskschedule.Frequency;
							timeelapsed = DateTime.Now - taskschedule.StartTime;
							nexttimeinterval = (int) Math.Floor(timeelapsed.TotalMinutes/interval);							
							duedate = taskschedule.StartTime.AddMinutes(interval*(nexttimeinterval+1));
							break;
					}
				}
				return duedate;
			}
			set {duedate = value;}
		}

		public TaskStatus Status
		{
			get {return status;}
			set 
			{
				// Only Started, Completed and Aborted are stored, so assigning Queued or
				// NotStarted through the property changes nothing. Each stored value raises its
				// event with null EventArgs.
				switch (value)
				{
					case TaskStatus.Started:
						status = value;					
						if (Start!=null) 
						{
							Start(this, null);
						}
						break;
                    case TaskStatus.Completed:
						status = value;					
						if (Complete!=null) 
						{
							Complete(this, null);
						}
						break;
					case TaskStatus.Aborted:
						status = value;					
						if (Abort!=null) 
						{
							Abort(this, null);
						}
						break;
				}
			}
		}

		public TaskResult Result
		{
			get {return result;}
			set {result = value;}
		}

		public int FailureCount
		{
			get {return failurecount;}
			set {failurecount = value;}
		}

		public bool Enabled
		{
			get {return enabled;}
			set {enabled = value;}
		}        

		public int CompareTo(object obj) 
		{
			ITask item = (ITask) obj;
			// Orders by DueDate, recomputed from the clock on every call; an argument that is not
			// an ITask throws InvalidCastException.
			return this.DueDate.CompareTo(item.DueDate);
		}
		#endregion
	}
}
