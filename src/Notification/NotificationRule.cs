/*
 * Holds one notification rule as stored in the rule database: an identifier, a name, condition
 * text, recipient addresses, the owning task's ID, an event type, an enabled flag and a template.
 * Equality, hashing and ordering depend only on RuleID, so rule lists can be matched, searched and
 * sorted by that ID.
 */
using System;

namespace DigitalDBA.Notification
{
	public class NotificationRule:IComparable
	{

		#region Members
		private int ruleid;

		private string rulename;

		private string condition;

		private string[] recipients;

		private int taskid;

		private string eventtype;
		
		private bool enabled;
		private NotificationTemplate template = new NotificationTemplate();
		#endregion

		/// <summary>
		/// public NotificationRule() defined
		/// </summary>
		public NotificationRule()
		{
			
			 
		}
		public NotificationRule(int ruleID)
		{
		}

		#region Properties
	
		
		public int RuleID
		{
			get { return ruleid; }
			set { ruleid = value; }
			
		}

		public string RuleName
		{
			get { return rulename; }
			set { rulename = value; }
			
		}
	
		public int TaskID
		{
			get { return taskid; }
			set { taskid = value; }
			
		}	
	
		public string EventType
		{
			get { return eventtype; }
			set { eventtype = value; }
			
		}
		
		public string Condition
		{
			get { return condition; }
			set { condition = value; }
		}
		
		public NotificationTemplate Template
		{
			get 
			{
				return template; 
			}
			set 
			{ 
				template = value; 
			}
			
		}
		public string[] Recipients
		{
			get { return recipients; }
			set { recipients = value; }
			
		}
		public bool Enabled
		{
			get { return enabled;}
			set { enabled = value; }
		}
		#endregion
		/// <summary>
		/// Equals defined
		/// </summary>
		///<param name="obj">Takes an object </param>
		///<returns> Returns true if the compared objects are equal, otherwise it return false</returns>
		public override bool Equals(object obj)
		{
		 
			// The exact same runtime type is required, so a subclass instance never equals a plain
			// NotificationRule, even when both have the same RuleID.
			if (obj==null || GetType()!=obj.GetType()) 
				return false; 
			NotificationRule n=(NotificationRule)obj; 
			return RuleID.Equals(n.RuleID); 
		}

		/// <summary>
		/// GetHashCode function Defined
		/// </summary>
		public override int GetHashCode() 
		{ 
		 
			// A constant hash puts every rule in the same bucket. This stays consistent with
			// Equals, which compares only RuleID.
			return 0; 
		 
		} 


		public int CompareTo(object obj)
		{
		 
			// Orders rules by ascending RuleID. ArrayList.BinarySearch in NotificationRuleList
			// depends on this comparison.
			NotificationRule n=(NotificationRule)obj; 
			return this.RuleID.CompareTo(n.RuleID); 
		}
	}


}
