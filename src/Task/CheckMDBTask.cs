/*
 * Checks an Access database's health through its MDB object's Corrupt flag and ConnectionError,
 * and records Ok or Error in Result along with a running FailureCount. A detected problem still
 * ends with Status Completed; only an exception ends with Aborted. Scheduling, status events,
 * notification lookup and ordering by DueDate work the same way as in BackupMDBTask.
 */
using System;
using System.Collections;

namespace DigitalDBA.Task
{
	public class CheckMDBTask:ITask, IComparable
	{

		/// <summary>
		/// Constructor 
		/// </summary>
		/// <param name="taskName">Specific name of the task to refer to.</param>
		public CheckMDBTask(string taskName)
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
		/// Counts consecutive failures: a healthy check resets it to 0, and each error or exception
		/// adds 1.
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
			//Attempt to check the database to its designated location on this machine
			try
			{
				this.Status = TaskStatus.Started;

				// Corruption is tested before ConnectionError. Its message reads
				// ConnectionError.Message, so a corrupt database with a null ConnectionError
				// throws and the run ends Aborted through the catch.
				if (AccessDB.Corrupt)
				{
					Result.ResultValue = TaskResultValue.Error;
					Result.AdditionalInformation = 
						"The database is in a corrupted state.  " + AccessDB.ConnectionError.Message;
					failurecount = failurecount + 1;
					// A detected problem counts as a completed check with an Error result, so
					// Complete fires rather than Abort.
					this.Status = TaskStatus.Completed;
				}
				else if (AccessDB.ConnectionError != null)
				{
					
					Result.ResultValue = TaskResultValue.Error;
					// Here AdditionalInformation is replaced, while the catch block appends to it.
					Result.AdditionalInformation = AccessDB.ConnectionError.Message;
					failurecount = failurecount + 1;
					this.Status = TaskStatus.Completed;
				}
				else
				{
					// A healthy result resets the failure streak and clears the previous message.
					failurecount = 0;
					Result.AdditionalInformation = "";
					Result.ResultValue = TaskResultValue.Ok;
					this.Status = TaskStatus.Completed;
				}
				
			}
			catch(Exception e)
			{
				Utility.ExceptionLogger.Log(e);
				failurecount = failurecount + 1;
				// Appends the exception message to any earlier text, so text from repeated
				// exceptions accumulates until a healthy check.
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
				// Example for Days: StartTime Monday 08:00, Frequency 2, now Thursday 12:00 gives
				// 3.17 / 2, floored to 1, so due = Monday 08:00 + 4 days = Friday 08:00. A future
				// StartTime is returned as is.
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
				
				// Only Started, Completed and Aborted are stored and raise their events, with this
				// task as sender. Any other value is ignored.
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
