/*
 * Holds a notification template's ID, subject and body as plain settable values. NotificationRule
 * creates a fresh empty template for each rule, and NotificationRuleList saves every rule with
 * template ID 1.
 */
namespace DigitalDBA.Notification
{
	/// <summary>
	/// This is a global template for any specific notifiation events
	/// </summary>
	public class NotificationTemplate
	{
		#region Members
		private int templateid;
		private string subject;
		private string body;
		#endregion

		public NotificationTemplate()
		{
		}
		public NotificationTemplate(int templateID)
		 
		{
		
		}

		#region Properties
		public int TemplateID
		{
			get { return templateid; }
			set { templateid = value; }
			
		}
		 
		public string Subject
		{
			get { return subject; }
			set { subject = value; }
			
		}


		public string Body
		{
			get { return body; }
			set { body = value; }
			
		}
		 
		#endregion
	}


}
