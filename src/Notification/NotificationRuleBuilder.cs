/*
 * Produces a default, disabled NotificationRule for one task from the static Task and TaskResult,
 * which callers set before calling Build. The task's runtime type name picks the case. Whether
 * TaskResult is Ok picks the success or failure name and condition. Recipients default to the
 * configured default address.
 */
using DigitalDBA.Task;

namespace DigitalDBA.Notification
{
	public class NotificationRuleBuilder
	{
		

		#region Default Notification Rule Builders

		public static DigitalDBA.Task.TaskResultValue TaskResult
		{
			get { return taskResult; }
			set { taskResult = value; }
		}
	
		public static ITask Task
		{
			get { return task; }
			set { task = value; }
			
		}	
		
		private static DigitalDBA.Task.TaskResultValue taskResult;
		private static ITask task;


		/// <summary>
		/// Build reads the static task and taskResult, so both must be set first; a null Task
		/// throws on GetType. A task type that matches no case returns a rule that still has its
		/// constructor defaults.
		/// </summary>
		public static NotificationRule Build()
		{
			//An instance of a NotificationRule that will be returned by this method
			//after it has been built
			NotificationRule rule = new NotificationRule();
			
			//Build NotificationRules based on the intended Task
			switch(task.GetType().ToString())
			{
				#region CheckMDBTask
				// Build a NotificationRule for the CheckMDBTask
				case "DigitalDBA.Task.CheckMDBTask":
					// Any result other than Ok takes the failure branch, whose condition text also
					// tests FailureCount against 1.
					if (taskResult == TaskResultValue.Ok)
					{
						rule.RuleName = "Check Success";
						rule.Condition = "[ResultValue]=='Ok'";
					}
					else
					{
						rule.RuleName = "Check Failure";
						rule.Condition = "[ResultValue]=='Error' [AND] [FailureCount]<=1";
		
					}
					// EventType is the enum member's name, for example "Ok" for
					// TaskResultValue.Ok.
					rule.EventType = taskResult.ToString();
					rule.Recipients = new string[] {DigitalDBA.Option.DefaultRecipientEmailAddress};
					rule.Template = new NotificationTemplate();
					// TaskID links the rule to its task, and GetNotificationRulesByTaskID finds
					// the rule later by this value.
					rule.TaskID = task.TaskID;
					rule.Enabled = false;
					break;
				#endregion

				#region BackupMDBTask
				// Build a NotificationRule for the BackupMDBTask
				case "DigitalDBA.Task.BackupMDBTask":
					if (taskResult == TaskResultValue.Ok)
					{
						rule.RuleName = "Backup Success";
						rule.Condition = "[ResultValue]=='Ok'";
					}
					else
					{
						rule.RuleName = "Backup Failure";
						rule.Condition = "[ResultValue]=='Error' [AND] [FailureCount]<=1";
		
					}
					rule.EventType = taskResult.ToString();
					rule.Recipients = new string[] {DigitalDBA.Option.DefaultRecipientEmailAddress};
					rule.Template = new NotificationTemplate();
					rule.TaskID = task.TaskID;
					rule.Enabled = false;
					break;
				#endregion

				#region CompactMDBTask
				// Build a NotificationRule for the CompactMDBTask
				case "DigitalDBA.Task.CompactMDBTask":
					if (taskResult == TaskResultValue.Ok)
					{
						rule.RuleName = "Compact Success";
						rule.Condition = "[ResultValue]=='Ok'";
					}
					else
					{
						rule.RuleName = "Compact Failure";
						rule.Condition = "[ResultValue]=='Error' [AND] [FailureCount]<=1";
		
					}
					rule.EventType = taskResult.ToString();
					rule.Recipients = new string[] {DigitalDBA.Option.DefaultRecipientEmailAddress};
					rule.Template = new NotificationTemplate();
					rule.TaskID = task.TaskID;
					rule.Enabled = false;
					break;
				#endregion
					
			}//end:switch
			
			//Return the created NotificationRule
			return rule;
			
		}//Build()
		#endregion
	}
}
