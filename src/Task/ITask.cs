using System;
using System.Collections;

namespace DigitalDBA.Task
{
	public interface ITask : IComparable
	{
		event EventHandler Start;
		event EventHandler Abort;
		event EventHandler Complete;

		int			TaskID { get; set;}
		string		TaskName { get; set;}		
		MDB		AccessDB { get; set;}				
		Schedule	TaskSchedule { get; set;}
		DateTime	DueDate { get; set;}
		TaskStatus	Status { get; set;}
		TaskResult	Result { get; set;}
		int			FailureCount { get; set; }
		ArrayList	NotificationRules { get; }
		bool		Enabled { get; set; }		
	}
}
