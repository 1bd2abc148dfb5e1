using System;
using System.Collections;
namespace DigitalDBA.Task
{
	/// <summary>
	/// Tasks are the building block of the Scheduler, each task is an individual
	/// object within its own class and derived from this interface. In addition
	/// to the methods and events it includes some very basic Task properties common
	/// to all tasks. Each task can also add its own additional members and properties
	/// as dictated by its individual needs.
	/// </summary>
	public interface ITask : IComparable 
	{
		
		#region Events
		/// <summary>
		/// The shown tasks raise these events with the task as sender and null EventArgs.
		/// Subscribers cast sender to ITask.
		/// </summary>
		event EventHandler Start;
		event EventHandler Complete;
		event EventHandler Abort;
		#endregion
		
		#region Public Properties
        /// <summary>
        /// Untyped list, so elements are cast on read and a wrong type fails only at run time.
        /// </summary>
        ArrayList NotificationRules { get; set; }
		MDB AccessDB { get; set; }
		int TaskID{get;set;}
		/// <summary>
		/// In the shown task, setting this property is what raises Start, Complete and Abort.
		/// </summary>
		TaskStatus Status{get;set;}
		TaskResult Result{get;set;}
		Schedule TaskSchedule{get;set;}
		/// <summary>
		/// TaskList sorts tasks through CompareTo, which orders them by this value.
		/// </summary>
		DateTime DueDate{get;set;}
		string TaskName{get;set;}
		/// <summary>
		/// Nothing in the contract bounds this count or says when it resets.
		/// </summary>
		int FailureCount{get;set;}
        bool Enabled { get; set; }
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Completion and abort are signalled through the Complete and Abort events.
		/// </summary>
		void Execute();
		#endregion

	}
	/// <summary>
	/// Nearly every task is returns one of two values: success/failure.
	/// </summary>
	public enum TaskResultValue
	{
		/// <summary>
		/// Ok is the default value, so a fresh TaskResult reads Ok before any run.
		/// </summary>
		Ok, 
		Error,
	}
	/// <summary>
	/// Each task will always have one of these values.
	/// </summary>
	public enum TaskStatus
	{
		/// <summary>
		/// Only Started, Completed and Aborted have matching events; Queued and NotStarted have
		/// none.
		/// </summary>
		Started,
		Completed,
		Aborted,
		Queued,
		/// <summary>
		/// A new CompactMDBTask starts in this state.
		/// </summary>
		NotStarted,
	}
}
