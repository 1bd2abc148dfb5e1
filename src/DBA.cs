using System;
using System.Collections;
using System.Threading;
using DigitalDBA.Task;
using DigitalDBA.Utility;

namespace DigitalDBA
{
	/// <summary>
	/// The worker: executes the queued tasks one at a time, in the order they were queued.
	/// </summary>
	public class DBA
	{
		private static Queue todoqueue = Queue.Synchronized(new Queue());

		/// <summary>
		/// The tasks that are waiting or running; TaskManager skips a task while it is here.
		/// </summary>
		public static Queue ToDoQueue
		{
			get { return todoqueue; }
		}

		public static void AddToQueue(ITask task)
		{
			todoqueue.Enqueue(task);
		}

		public static void Run()
		{
			try
			{
				while (true)
				{
					if (todoqueue.Count == 0)
					{
						Thread.Sleep(500);
						continue;
					}
					// TaskManager queues a task up to 2 seconds before it is due: it waits here, still
					// queued, for that due time, so each due time runs it once.
					ITask task = (ITask) todoqueue.Peek();
					DateTime due = task.DueDate;
					while (DateTime.Now < due && (due - DateTime.Now).TotalSeconds < 2)
					{
						Thread.Sleep(100);
					}
					task.Execute();
					todoqueue.Dequeue();
				}
			}
			catch (ThreadAbortException)
			{
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}
		}
	}
}
