namespace DigitalDBA.Task
{
	/// <summary>
	/// This class has the generic properties of a task result
	/// </summary>
	public class TaskResult
	{
		#region Private & Protected Fields

		/// <summary>
		/// Holds the outcome of a task's last run. The task object owns it and reuses it across
		/// runs.
		/// </summary>
		private object returnvalue;		
		private string additionalinformation;		
		private TaskResultValue result;

		#endregion

		#region Constructor(s)
		public TaskResult()
		{			
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Return whether the task was successful or not
		/// </summary>
		public TaskResultValue ResultValue
		{
			get {return result;}
			set {result = value;}
		}
		
		/// <summary>
		/// Get any additional useful information about the task
		/// </summary>
		public string AdditionalInformation
		{
			get {return additionalinformation;}
			// This is null until set. CompactMDBTask appends failure messages and clears them on
			// success.
			set {additionalinformation = value;}
		}

		/// <summary>
		/// Long Description of information returned by a task
		/// </summary>
		public object ReturnValue
		{
			get {return returnvalue;}
			set {returnvalue = value;}
		}

		#endregion

	}
}
