/*
 * Keeps the process-wide list of scheduled tasks in step with the Config.mdb database beside the
 * application. The static constructor loads every row of qryTasks, building each task through
 * TaskBuilder and wiring its Abort and Complete events to NotificationManager and TaskManager. Add
 * and Update write a task through stored procedures inside a transaction and raise TaskAdded or
 * TaskUpdated. One shared connection is guarded by connLock and the list by its SyncRoot, and the
 * methods that need both take connLock first.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using DigitalDBA.Task;
using DigitalDBA.Notification;
using Mono.Data;	

namespace DigitalDBA.Task
{	
	/// <summary>
	/// Summary description for TaskList.
	/// </summary>
	public class TaskList
	{		
		#region Private/Protected Variables	
		/// <summary>
		/// A single connection object serves every method; each operation opens it and closes it
		/// again when done.
		/// </summary>
		private static IDbConnection conn = Mono.Data.ProviderFactory.CreateConnection("factory=System.Data.OleDb;Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + @"\Config.mdb;User Id=admin;Password=");
		private static ArrayList tasks = new ArrayList();
		private static MDBList MDBList = new MDBList();
		private static object connLock = new object();
		private static object tasksLock = new object();

		public static event System.EventHandler TaskAdded;
		public static event System.EventHandler TaskRemoved;
		public static event System.EventHandler TaskUpdated;

		#endregion 

		#region Constructor(s)

		/// <summary>
		/// A load failure is logged rather than thrown, leaving the list empty or partly filled
		/// instead of breaking type initialisation.
		/// </summary>
		static TaskList()
		{       				
			try
			{		
				TaskList.LoadFromConfigFile();								
			}
			catch (Exception e)
			{							
				DigitalDBA.Utility.ExceptionLogger.Log(e);
			}
		}

		#endregion

		#region Public Properties
		
		public static ArrayList Tasks
		{
			// Returns the live list, not a copy, so callers that walk it should hold its SyncRoot.
			get {return tasks;}
			set {lock (tasksLock) {tasks = value;}}
		}

		public static ITask NextTask
		{
			get
			{
				try
				{
					// The walk stays under the lock with the sort, so a reload cannot empty the list
					// between the two.
					lock (Tasks.SyncRoot)
					{
						// Sort calls CompareTo, so tasks end up ordered by their current DueDate.
						// The first enabled one is the next to run, or null if none is enabled.
						TaskList.Tasks.Sort();
						for (int i = 0; i < TaskList.Tasks.Count; i++)
						{
							if (((ITask) TaskList.Tasks[i]).Enabled)
								return (ITask) TaskList.Tasks[i];
						}
						return null;
					}
				}
				catch (Exception e)
				{
					DigitalDBA.Utility.ExceptionLogger.Log(e);
					return null;
				}
			}
		}

		#endregion Public Properties

		#region Private Methods
		
		public static void LoadFromConfigFile()
		{						
			IDbCommand cmd = null;
			// connLock is taken before SyncRoot, the same order Add uses, so the two cannot
			// deadlock each other.
			lock (connLock) 
			lock (Tasks.SyncRoot)
			{							
				// Cleared before the query runs, so a failed load leaves an empty list rather than
				// stale tasks.
				TaskList.Tasks.Clear();
				try
				{
					// A connection that is still connecting gets one 200 ms wait before a closed
					// or broken one is opened.
					if (conn.State==ConnectionState.Connecting) System.Threading.Thread.Sleep(200);
					if ((conn.State==ConnectionState.Closed) || (conn.State==ConnectionState.Broken)) conn.Open();
				
					cmd = Mono.Data.ProviderFactory.CreateCommand(conn);					
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText = "qryTasks";
					ITask task = null;						
								
					using(IDataReader reader = cmd.ExecuteReader())
					{
						while(reader.Read())
						{							
							// The stored string must be a full class name matched in
							// TaskBuilder.Build. Any other value yields null and the next line
							// throws, which ends the load at that row while earlier rows stay in
							// the list.
							TaskBuilder.TaskType = (string) reader["TaskType"];
							task = TaskBuilder.Build();							
							task.TaskID = Convert.ToInt32(reader["TaskID"]);							
							task.TaskName = Convert.ToString(reader["TaskName"]);
							task.AccessDB = DigitalDBA.MDBList.GetMDBByID(Convert.ToInt32(reader["DbID"]));							
							// A stored frequency of 0 becomes 5 through the Schedule setter.
							task.TaskSchedule.Frequency = Convert.ToInt32(reader["Frequency"]);
							task.FailureCount = Convert.ToInt32(reader["FailureCount"]);
							task.Enabled = Convert.ToBoolean(reader["Enabled"]);
							task.TaskSchedule.Period = TimePeriodBuilder.TimePeriod((string) reader["Period"]);
							task.TaskSchedule.StartDate = Convert.ToDateTime(reader["StartDate"]);
							task.TaskSchedule.StartTime = Convert.ToDateTime(reader["StartTime"]);																					
							TaskList.Tasks.Add(task);
							task.Abort+=new EventHandler(DigitalDBA.Notification.NotificationManager.task_Abort);
							task.Complete+=new EventHandler(DigitalDBA.Notification.NotificationManager.task_Complete);
							// The TaskManager handlers write the task back through Update on every
							// abort or completion.
							task.Abort+=new EventHandler(DigitalDBA.Task.TaskManager.task_Abort);
							task.Complete+=new EventHandler(DigitalDBA.Task.TaskManager.task_Complete);
						}					
					}																															
				} 
				catch (Exception e) 
				{
					DigitalDBA.Utility.ExceptionLogger.Log(e);				
				} 
				finally 
				{				
					if (conn.State != ConnectionState.Closed)
						conn.Close();
				}
			}
		}

		/// <summary>
		/// Returns the new TaskID, or 0 when an exception is caught and logged.
		/// </summary>
		public static int Add(ITask newTask)
		{			
			IDbCommand cmd = null;
			int theLastId = 0;

			try
			{
				if (newTask == null)
				{					
					throw new ArgumentNullException("newTask");
				}

				lock (connLock) 
				{
					if (conn.State != ConnectionState.Open)
						conn.Open();

					cmd = Mono.Data.ProviderFactory.CreateCommand(conn);					
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText = "qryAddTask";
					cmd.Transaction = cmd.Connection.BeginTransaction();
					DataTools.AddParameter(cmd,"parTaskName",DbType.String).Value = newTask.TaskName;
					// The full type name is stored so LoadFromConfigFile can rebuild the same
					// class through TaskBuilder.
					DataTools.AddParameter(cmd,"parTaskType",DbType.String).Value = newTask.GetType().ToString();
					// AccessDB must already be set; a null one throws here and the exception is
					// logged.
					DataTools.AddParameter(cmd,"parDbID",DbType.Int32).Value = newTask.AccessDB.MDBID;
					DataTools.AddParameter(cmd,"parFrequency",DbType.Int32).Value = newTask.TaskSchedule.Frequency;							
					DataTools.AddParameter(cmd,"parPeriod",DbType.String).Value = newTask.TaskSchedule.Period.ToString();							
					DataTools.AddParameter(cmd,"parStartDate",DbType.DateTime).Value = newTask.TaskSchedule.StartDate;
					DataTools.AddParameter(cmd,"parStartTime",DbType.DateTime).Value = newTask.TaskSchedule.StartTime;							
					DataTools.AddParameter(cmd,"parFailureCount",DbType.Int32).Value = newTask.FailureCount;
					DataTools.AddParameter(cmd,"parEnabled",DbType.Boolean).Value = newTask.Enabled;					
					cmd.ExecuteNonQuery();	
					cmd.Transaction.Commit();
					cmd.Connection.Close();
					// lastDBEntry reopens the closed connection. Its own lock on connLock does not
					// block, because this thread already holds it. It swallows its errors and
					// returns 0.
					theLastId = lastDBEntry();							

					newTask.TaskID = theLastId;
															
					// The list entry and event wiring mirror LoadFromConfigFile, so an added task
					// behaves like a loaded one.
					lock (Tasks.SyncRoot) TaskList.Tasks.Add(newTask);
					newTask.Abort+=new EventHandler(DigitalDBA.Notification.NotificationManager.task_Abort);
					newTask.Complete+=new EventHandler(DigitalDBA.Notification.NotificationManager.task_Complete);
					newTask.Abort+=new EventHandler(DigitalDBA.Task.TaskManager.task_Abort);
					newTask.Complete+=new EventHandler(DigitalDBA.Task.TaskManager.task_Complete);	
				}

				// fire table add event
				if (TaskAdded!=null)
					TaskAdded(newTask, null);
				
				return theLastId;												
			} 
			catch (Exception e) 
			{				
				DigitalDBA.Utility.ExceptionLogger.Log(e);
				return theLastId;
			} 
			finally 
			{				
				if (conn.State != ConnectionState.Closed)
					conn.Close();
			}						
		}

		/// <summary>
		/// Reads TaskID from the first row that qryLastTask returns; a missing row or any other
		/// error is logged and gives 0.
		/// </summary>
		private static int lastDBEntry()
		{
			IDbCommand cmd = null;
			int theLastId = 0;
			
			lock (connLock) 
			{
				try
				{
					if (conn.State != ConnectionState.Open)
						conn.Open();
					
					cmd = Mono.Data.ProviderFactory.CreateCommand(conn);					
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText = "qryLastTask";

					using(IDataReader reader = cmd.ExecuteReader()) 
					{
						reader.Read();
						theLastId = Convert.ToInt32(reader["TaskID"]);
					}

					conn.Close();
					return theLastId;
				} 
				catch (Exception e) 
				{				
					DigitalDBA.Utility.ExceptionLogger.Log(e);
					return theLastId;
				} 
				finally 
				{				
					if (conn.State != ConnectionState.Closed)
						conn.Close();
				}
			}
		}

		/// <summary>
		/// Writes every schedulable field of the task by TaskID. TaskManager calls it after each
		/// abort or completion, so FailureCount and Enabled persist between runs. Errors are
		/// logged, not thrown.
		/// </summary>
		public static void Update(ITask updatedTask)
		{
			IDbCommand cmd = null;

			try 
			{
				if (updatedTask == null)
				{					
					throw new ArgumentNullException("updatedTask");
				}

				lock (connLock) 
				{
					if (conn.State != ConnectionState.Open)
						conn.Open();

					cmd = Mono.Data.ProviderFactory.CreateCommand(conn);					
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText = "qryUpdateTask";
					cmd.Transaction = cmd.Connection.BeginTransaction();							
					DataTools.AddParameter(cmd,"parTaskID",DbType.Int32).Value = updatedTask.TaskID;
					DataTools.AddParameter(cmd,"parTaskName",DbType.String).Value = updatedTask.TaskName;
					DataTools.AddParameter(cmd,"parTaskType",DbType.String).Value = updatedTask.GetType().ToString();
					DataTools.AddParameter(cmd,"parDbID",DbType.Int32).Value = updatedTask.AccessDB.MDBID;
					DataTools.AddParameter(cmd,"parFrequency",DbType.Int32).Value = updatedTask.TaskSchedule.Frequency;							
					DataTools.AddParameter(cmd,"parPeriod",DbType.String).Value = updatedTask.TaskSchedule.Period.ToString();							
					DataTools.AddParameter(cmd,"parStartDate",DbType.DateTime).Value = updatedTask.TaskSchedule.StartDate;
					DataTools.AddParameter(cmd,"parStartTime",DbType.DateTime).Value = updatedTask.TaskSchedule.StartTime;							
					DataTools.AddParameter(cmd,"parFailureCount",DbType.Int32).Value = updatedTask.FailureCount;
					DataTools.AddParameter(cmd,"parEnabled",DbType.Boolean).Value = updatedTask.Enabled;					
	
					cmd.ExecuteNonQuery();				
					// TaskUpdated fires only after the commit, while connLock is still held.
					cmd.Transaction.Commit();

					// fire table updated event
					if (TaskUpdated!=null)
						TaskUpdated(updatedTask, null);
				}
			}
			catch (Exception e) 
			{				
				DigitalDBA.Utility.ExceptionLogger.Log(e);				
			} 
			finally 
			{		
				if (cmd!=null)
					cmd.Dispose();
				if (conn.State != ConnectionState.Closed)
					conn.Close();
			}
		}

		#endregion Private Methods		

		#region Public Methods

		/// <summary>
		/// Linear search by TaskID under the list lock; returns null when no task matches.
		/// </summary>
		public static ITask GetTaskByID(int task_ID)
		{
			try 
			{
				lock (Tasks.SyncRoot) 
				{
					foreach (ITask t in TaskList.Tasks)
					{						
						if (t.TaskID==task_ID)
							return t;
					}
					return null;
				}
			} 
			catch (Exception e) 
			{				
				DigitalDBA.Utility.ExceptionLogger.Log(e);
				return null;
			}
		}

		/// <summary>
		/// Matches on MDBID and the full type name, for example DigitalDBA.Task.CompactMDBTask.
		/// Returns the first match, or null when none matches or database is null.
		/// </summary>
		public static ITask GetTaskByDatabaseAndType(MDB database, string taskType)
		{
			try 
			{
				if (database == null)
				{					
					throw new ArgumentNullException("database");
				}

				foreach (ITask t in TaskList.Tasks)
				{
					if ((t.AccessDB.MDBID==database.MDBID) && (t.GetType().ToString()==taskType))
						return t;
				}
			
				return null;
			}		
			catch (Exception e) 
			{				
				DigitalDBA.Utility.ExceptionLogger.Log(e);
				return null;
			}						
		}	

		#endregion Public Methods
	}
}
