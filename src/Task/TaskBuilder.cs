/*
 * Turns a stored task type name into a new task instance. Callers set the static TaskType and then
 * call Build, which returns a matching task named after that type string, or null for any other
 * string.
 */
using DigitalDBA.Task;

namespace DigitalDBA.Task 
{
	/// <summary>
	/// Summary description for TaskBuilder.
	/// </summary>
	public class TaskBuilder
	{				
		#region Private/Protected Variables

		/// <summary>
		/// Shared by all callers, so setting it and calling Build must not interleave across
		/// threads; TaskList does both while holding its locks.
		/// </summary>
		private static string taskType;
		#endregion

		#region Constructor(s)

		static TaskBuilder()
		{
		}
		
		public TaskBuilder()
		{			
		}
		#endregion

		#region Public Properties

		public static string TaskType
		{
			get {return taskType;}
			set {taskType = value;}
		}

		#endregion	
	
		#region Public Methods

		public static ITask Build() 
		{
			switch (taskType) 
			{					
				case "DigitalDBA.Task.BackupMDBTask":
					return new BackupMDBTask(taskType);                
				case "DigitalDBA.Task.CheckMDBTask":
					return new CheckMDBTask(taskType);
				case "DigitalDBA.Task.CompactMDBTask":
					return new CompactMDBTask(taskType);
				default:
					return null;
			}
		}

		#endregion
	}
}
