using System;
using System.Threading;

using DigitalDBA.Task;
using DigitalDBA.Notification;

namespace DigitalDBA.Task
{
	/// <summary>
	/// Summary description for TaskManager.
	/// </summary>
	public class TaskManager
	{
		public static ITask Nexttask;	
		public static ITask currenttask;
		private static object nexttaskLock = new object();

		/// <summary>
		/// Loops until the license is neither Full nor an unexpired Demo. A thread abort ends the
		/// loop silently.
		/// </summary>
		public static void Run()		
		{			
			try 
			{							
				while (true)
				{
					TimeSpan ts;
					lock(nexttaskLock)
					{
						ts = TimeSpan.Zero;
						// TaskList changes the list on other threads under its SyncRoot, so the walk
						// takes it too.
						lock (TaskList.Tasks.SyncRoot)
						{
							foreach (ITask t in TaskList.Tasks)						
							{
								// DueDate always moves to the next future slot, so a task is
								// caught only in its last 2 s. The 1.5 s sleep is shorter than
								// that window.
								ts = t.DueDate - DateTime.Now;

								// Run this task if it is enabled and the queue doesn't already have
								// it in the queue. If the time has passed in the duedate it goes in automatically
								// since the difference between duedate and now would be negative
								if ((ts.TotalSeconds<2) && (t.Enabled) && !DBA.ToDoQueue.Contains(t))
								{
									DBA.AddToQueue(t);
								}
							}
						}
						// The sleep happens while nexttaskLock is held.
						System.Threading.Thread.Sleep(1500);
					}
					if (!((DigitalDBA.License.LicenseManager.CurrentLicense.Type==DigitalDBA.License.LicenseType.Full) || ((DigitalDBA.License.LicenseManager.CurrentLicense.Type==DigitalDBA.License.LicenseType.Demo) && (!DigitalDBA.License.LicenseManager.CurrentLicense.Expired))))
						break;
				}
			} 
			catch (ThreadAbortException) 
			{
			} 
			catch(Exception e) 
			{
				DigitalDBA.Utility.ExceptionLogger.Log(e);				
			}			
		}

		/// <summary>
		/// Persists the task's state, including FailureCount, after a failed run. Update logs its
		/// own errors.
		/// </summary>
		public static void task_Abort(object sender, EventArgs e)
		{   
			// Set Task LastRunOutcome on Abort			
			TaskList.Update((ITask) sender);
		}
       
		public static void task_Complete(object sender, EventArgs e)
		{   
			// Update Task table following Task Completion			
			try
			{
				TaskList.Update(((ITask) sender));					

			    // If a check task ended with an error and auto repair is enabled, queue a repair task
			    if (sender is CheckMDBTask)
			    {
				    ITask task = (CheckMDBTask) sender;
				    if ((task.Result.ResultValue==TaskResultValue.Error) && (task.AccessDB.AutoRepair))
				    {
					    // The repair task has no TaskID, is not added to TaskList, and gets no
					    // Complete or Abort handlers.
					    CompactMDBTask repair = new CompactMDBTask("FixMDB");
					    repair.AccessDB = task.AccessDB;
					    DBA.AddToQueue(repair);
				    }
			    }
			}
			catch (Exception ex) 
			{
				DigitalDBA.Utility.ExceptionLogger.Log(ex);
			}
		}	
	}
}
