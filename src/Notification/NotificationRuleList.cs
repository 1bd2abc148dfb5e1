/*
 * Keeps the process-wide list of notification rules in memory and mirrors it to stored queries in
 * the Config.mdb database. The static constructor fills the list once from qryNotificationRules.
 * Add and Update write through stored queries inside a transaction and raise static events, while
 * the lookup methods search only the in-memory list. Every database access takes connLock on the
 * single shared static connection, opens it if needed and closes it in a finally block. Data
 * access errors are logged rather than thrown to the caller.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using Mono.Data;

namespace DigitalDBA.Notification
{
	public class NotificationRuleList
	{


		#region Static (Shared) Members
		
		private static string configFilePath;
		/// <summary>
		/// One connection, shared by all methods, to Config.mdb in the application's startup
		/// folder. It is opened and closed around each operation while connLock is held.
		/// </summary>
		private static IDbConnection conn = Mono.Data.ProviderFactory.CreateConnection("factory=System.Data.OleDb;Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + "\\Config.mdb;User Id=admin;Password=");


		#region Events
		/// <summary>
		/// Added and Updated are raised with the affected rule as sender and null event args.
		/// </summary>
		public static event EventHandler NotificationRuleAdded;
		public static event EventHandler NotificationRuleRemoved;
		public static event EventHandler NotificationRuleUpdated;
		
		#endregion

		#endregion


		
		#region Shared Constructor
		/// <summary>
		/// NotificationList static constructor
		/// </summary>
		static NotificationRuleList()
		{
			// Static field initializers, including the notificationrules list, run before this
			// body, so the list exists when LoadFromConfigFile clears it. A FileNotFoundException
			// rethrown here reaches callers as a TypeInitializationException.
			try
			{
				LoadFromConfigFile();
			}
			catch(System.IO.FileNotFoundException e)
			{
				throw e;
			}

		}

		#endregion



		#region Member variables
		/// <summary>
		/// notificationrulesLock guards only the replacement of this list through the setter.
		/// </summary>
		private static ArrayList notificationrules=new ArrayList();
		private static Object notificationrulesLock=new Object();

		/// <summary>
		/// Serializes all use of the shared conn. Add calls lastDBEntry while it still holds this
		/// lock, and C# locks are reentrant on the same thread, so that nested lock does not block.
		/// </summary>
		private static Object connLock=new Object();
		
		/// <summary>
		/// NotificationRules property
		/// </summary>
		public static ArrayList NotificationRules
		{
			get { return notificationrules; }
			set 
			{
				lock(notificationrulesLock)
				{
					notificationrules=value;
				}
			}
		}
		#endregion
		
		/// <summary>
		/// LoadFromConfigFile method
		/// </summary>
		private static void LoadFromConfigFile()
		{
			
			// Cleared before reloading, so a query failure leaves the list empty or only partly
			// filled.
			NotificationRules.Clear();
			
			//Open a connection to the database that contains the notification rules
			//and store the returned collection in NotificationRules	
			IDbCommand queryNotificationRules=null;		
			
	
			lock(connLock)
			{
				try
				{	
				
					// The connection is opened only when it is not already open. Every operation's
					// finally closes it, so each call normally opens it again.
					if(conn.State != ConnectionState.Open)
					{
						conn.Open();
					}
	
					queryNotificationRules=Mono.Data.ProviderFactory.CreateCommand(conn);
					queryNotificationRules.CommandType = CommandType.StoredProcedure;
					queryNotificationRules.CommandText = "qryNotificationRules";
	
					NotificationRule r=null;
					
					IDataReader dr = null;
					using(dr = queryNotificationRules.ExecuteReader())
					{
						while(dr.Read())
						{
							r = new NotificationRule();

							r.RuleID = Convert.ToInt32(dr["RuleID"]);
							r.RuleName = Convert.ToString(dr["RuleName"]);
							r.Condition = Convert.ToString(dr["Condition"]);
							string recipients = Convert.ToString(dr["Recipients"]);
							// Recipients text is split on newlines, carriage returns and commas,
							// and empty pieces are kept. For example, "a\r\nb" gives "a", "", "b".
							char[] splits = new char[] {'\n','\r',','};
							r.Recipients = recipients.Split(splits);
							r.TaskID = Convert.ToInt32(dr["TaskID"]);
							r.EventType =  Convert.ToString(dr["EventType"]);
							r.Enabled = Convert.ToBoolean(dr["Enabled"]);
							NotificationRules.Add(r);
						}
					}
				}
				catch(Exception e)
				{
					// The failure is only logged; any rules read before it stay in the list.
					Utility.ExceptionLogger.Log(e);
				}
				finally
				{	
					if(conn.State != ConnectionState.Closed)
					{
						conn.Close();
					}
				}
			}
		}
		
		/// <summary>
		/// Add method
		/// </summary>
		/// <returns>Returns the RuleID that was added to the list</returns>
		public static int Add(NotificationRule newNotificationRule)
		{
			if (newNotificationRule == null)
			{
				throw new System.ArgumentNullException("newNotificationRule");
			}
			
			IDbCommand doInsert=null;
	
			// Stays 0 unless lastDBEntry supplies an ID, so callers get 0 when the insert fails,
			// and the rule is then not added to the list.
			int ruleID = 0;
			
			lock(connLock)
			{
				try
				{	
					if(conn.State != ConnectionState.Open)
					{
						conn.Open();
					}
					
					
					doInsert=Mono.Data.ProviderFactory.CreateCommand(conn);
					doInsert.CommandType = CommandType.StoredProcedure;
					doInsert.CommandText = "qryAddNotificationRule";
	
					// The transaction is begun on the shared connection, which is why the
					// connection must already be open.
					doInsert.Transaction = doInsert.Connection.BeginTransaction();
					
	
					DataTools.AddParameter(doInsert,"parRuleName",DbType.String).Value=newNotificationRule.RuleName;
					DataTools.AddParameter(doInsert,"parCondition",DbType.String).Value=newNotificationRule.Condition;
					
					//Add the list of recipients to the query
					string recipients = "";
					// Recipients are joined with commas, which LoadFromConfigFile splits on, so
					// ["a@x","b@x"] is stored as "a@x,b@x"; a null Recipients array throws here.
					foreach(string recipient in newNotificationRule.Recipients)
					{
						recipients = (recipients.Length > 0) ? recipients + "," + recipient : recipient;
					}
				
					DataTools.AddParameter(doInsert,"parRecipients",DbType.String).Value=recipients;
				
					DataTools.AddParameter(doInsert,"parTaskID",DbType.Int32).Value=newNotificationRule.TaskID;
					DataTools.AddParameter(doInsert,"parEventType",DbType.String).Value=newNotificationRule.EventType;
					// Every rule is saved with template ID 1; the rule's Template property is not
					// written.
					DataTools.AddParameter(doInsert,"parTemplateID",DbType.Int32).Value=1;
					DataTools.AddParameter(doInsert,"parEnabled",DbType.Boolean).Value=newNotificationRule.Enabled;
					
					doInsert.ExecuteNonQuery();
					// The commit must come before the connection is closed. lastDBEntry then
					// reopens conn to read the newest row.
					doInsert.Transaction.Commit();
					
			
				
					//Close the connection
					doInsert.Connection.Close();
			
					//Determine the RuleID of the newly added NotificationRule
					ruleID = lastDBEntry();
			
					//Set the RuleID in the provided instance of the NotificationRule
					newNotificationRule.RuleID = ruleID;
			
					//Add the NotificationRule to the NotificationRules collection
					NotificationRules.Add(newNotificationRule);
			
					//If anybody is listening, raise the NotificationRuleAdded event
					if (NotificationRuleAdded != null)
					{
						// Handlers run while connLock is still held. Calls they make back into
						// this class on the same thread re-enter the lock without blocking.
						NotificationRuleAdded(newNotificationRule,null);
					}
				
					return ruleID;
						
				}
				catch(Exception ex)
				{
					Utility.ExceptionLogger.Log(ex);
					return ruleID;
				}
				finally
				{	
					if(conn.State != ConnectionState.Closed)
					{
						conn.Close();
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the RuleID from the row qryLastNotificationRule yields, which Add takes as the
		/// rule it just inserted, or 0 when the query fails.
		/// </summary>
		private static int lastDBEntry()
		{
			
			IDbCommand queryLastRowInDatabase=null;	
			
			int ruleID = 0;	
			
			lock(connLock)
			{
				try
				{	
					if(conn.State != ConnectionState.Open)
					{
						conn.Open();
					}
					
					
	
					queryLastRowInDatabase=Mono.Data.ProviderFactory.CreateCommand(conn);
					queryLastRowInDatabase.CommandType = CommandType.StoredProcedure;
					queryLastRowInDatabase.CommandText = "qryLastNotificationRule";
	
					
					
					
					IDataReader reader;
					using(reader=queryLastRowInDatabase.ExecuteReader())
					{
						// If there is no row, reading RuleID throws and the catch returns 0.
						reader.Read();
						ruleID = Convert.ToInt32(reader["RuleID"]);
					}
					
					//Close the connection
					conn.Close();
							
					return ruleID;
				}
				catch(Exception ex)
				{
					Utility.ExceptionLogger.Log(ex);
					return ruleID;
				}
				finally
				{	
					if(conn.State != ConnectionState.Closed)
					{
						conn.Close();
					}
				}
			}
		}


		/// <summary>
		/// Writes all of the rule's fields, keyed by RuleID, through qryUpdateNotificationRule in a
		/// transaction, then raises NotificationRuleUpdated. The in-memory list is not changed
		/// here, so lookups see the edit only if the caller changed the same instance the list
		/// holds.
		/// </summary>
		public static void Update(NotificationRule updatedNotificationRule)
		{
			if (updatedNotificationRule == null)
			{
				throw new System.ArgumentNullException("updatedNotificationRule");
			}

			IDbCommand doUpdate=null;
			
			lock(connLock)
			{
				try
				{	
				
					if(conn.State != ConnectionState.Open)
					{
						conn.Open();
					}
					
					
					doUpdate=Mono.Data.ProviderFactory.CreateCommand(conn);
					doUpdate.CommandType = CommandType.StoredProcedure;
					doUpdate.CommandText = "qryUpdateNotificationRule";
	
					doUpdate.Transaction = doUpdate.Connection.BeginTransaction();
	
					DataTools.AddParameter(doUpdate,"parRuleID",DbType.Int32).Value=updatedNotificationRule.RuleID;
					DataTools.AddParameter(doUpdate,"parRuleName",DbType.String).Value=updatedNotificationRule.RuleName;
					DataTools.AddParameter(doUpdate,"parCondition",DbType.String).Value=updatedNotificationRule.Condition;
					
					//Add the list of recipients to the query
					string recipients = "";
					foreach(string recipient in updatedNotificationRule.Recipients)
					{
						// Joined with commas the same way as in Add, so LoadFromConfigFile can
						// split the text again.
						recipients = (recipients.Length > 0) ? recipients + "," + recipient : recipient;
					}
				
					DataTools.AddParameter(doUpdate,"parRecipients",DbType.String).Value=recipients;
				
					DataTools.AddParameter(doUpdate,"parTaskID",DbType.Int32).Value=updatedNotificationRule.TaskID;
					DataTools.AddParameter(doUpdate,"parEventType",DbType.String).Value=updatedNotificationRule.EventType;
					DataTools.AddParameter(doUpdate,"parTemplateID",DbType.Int32).Value=1;
					DataTools.AddParameter(doUpdate,"parEnabled",DbType.Boolean).Value=updatedNotificationRule.Enabled;
					
					doUpdate.ExecuteNonQuery();
					doUpdate.Transaction.Commit();
					
					if (NotificationRuleUpdated != null)
					{
						NotificationRuleUpdated(updatedNotificationRule,null);
					}
				}
				catch(Exception ex)
				{
					Utility.ExceptionLogger.Log(ex);
				}
				finally
				{
					// The command is disposed before the connection is closed.
					if (doUpdate != null)
					{
						doUpdate.Dispose();
					}
					
					
					if(conn.State != ConnectionState.Closed)
					{
						conn.Close();
					}
				}
			}
		}



		/// <summary>
		/// GetNotificationRuleByID method
		/// </summary>
		///		<returns>If found, returns the NotificationRule with the matching RuleID. 
		/// Otherwise returns null.</returns>
		public static NotificationRule GetNotificationRuleByID(int notificationRule_ID)
		{
			try
			{
				foreach (NotificationRule item in NotificationRules)
				{
					if (item.RuleID == notificationRule_ID)
					{
						// BinarySearch compares by RuleID through CompareTo and expects the list
						// in ascending RuleID order. If it returns a negative index, the indexer
						// throws and the catch returns null.
						return (NotificationRule)(NotificationRules[NotificationRules.BinarySearch(item)]);
					}
				}
				return null;
			}
			catch(Exception ex)
			{
				Utility.ExceptionLogger.Log(ex);
				return null;
			}
		}


		/// <summary>
		/// GetNotificationRulesByTaskID method
		/// </summary>
		///    <returns>If found, returns an ArrayList of NotificationRule objects that have
		/// the specified TaskID. Otherwise returns null.</returns>
		public static ArrayList GetNotificationRulesByTaskID(int taskID)
		{
			try
			{		
				// Returns an empty list, not null, when no rule matches; null comes only from an
				// exception.
				ArrayList notificationRules = new ArrayList();

				foreach (NotificationRule item in NotificationRules)
				{
					if (item.TaskID == taskID)
					{
						// The cached rule instances themselves are returned, so edits made through
						// the result change the rules held in the list.
						notificationRules.Add(item);
					}
				}
				return notificationRules;
			}
			catch(Exception ex)
			{
				Utility.ExceptionLogger.Log(ex);
				return null;
			}
		}

	}
}
