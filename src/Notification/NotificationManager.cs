/*
 * Sends e-mail when a task aborts or completes. The event handlers pass the task to
 * ProcessNotifications, which evaluates each enabled rule's condition and mails that rule's
 * recipients for every rule that comes out true. Mail either goes out directly using a configured
 * DNS server or is relayed through a smart host, as Option selects, and demo licenses append a
 * trial notice. Failures at each stage are logged and swallowed, so one bad rule or failed send
 * does not stop the rules after it.
 */
using System;
using System.Threading;
using DigitalDBA.Task;
using DigitalDBA.Utility;
using LumiSoft.Net.Mime;
using LumiSoft.Net.SMTP.Client;
using ExpressionParser;

namespace DigitalDBA.Notification
{
	public class NotificationManager
	{
		public NotificationManager()
		{
		}
		
		public static void Run()
		{
			// Only sleeps in two-second steps forever, so a thread running it never returns.
			while(true)
			{
				System.Threading.Thread.Sleep(2000);
			}
		}

		public static void task_Abort(object sender, System.EventArgs e)
		{
			// The sender must be the ITask raising the event; any other type throws an
			// InvalidCastException here.
			ProcessNotifications((ITask) sender);
		}

		public static void task_Complete(object sender, System.EventArgs e)
		{
			ProcessNotifications((ITask) sender);
		}
		
		public static void ProcessNotifications(ITask task)
		{
			if (task == null) 
			{
				throw new ArgumentNullException("task");
			}

			try
			{
				foreach (NotificationRule rule in task.NotificationRules)
				{
					if (rule.Enabled)
					{
						// Rules are checked in collection order, and each rule that matches sends
						// its own separate message.
						if (EvaluateNotificationRule(rule, task))
						{
							SendNotification(rule, task);
						}
					}
				}
			}
			catch(Exception exc)
			{
				ExceptionLogger.Log(exc);
			}
		} // ProcessNotifications
		
		private static bool EvaluateNotificationRule(NotificationRule rule, ITask task)
		{
			try
			{
				string expr = ExpressionGenerator.GenerateExpr(rule.Condition, task);
				string retVal = Evaluator.EvalToString(expr);

				// Only the exact lowercase string "true" counts as a match; a failed generation or
				// evaluation also counts as no match.
				if (retVal == "true")
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch(Exception exc)
			{
				ExceptionLogger.Log(exc);
				return false;
			}
		} // EvaluateNotificationRule
		
		private static void SendNotification(NotificationRule rule, ITask task)
		{
			try
			{
			
				SMTP_Client smtpClient = new SMTP_Client();
				
				// BuiltIn mode gives the client the configured DNS server and turns the smart host
				// off; otherwise every message is relayed through the smart host on the configured
				// port.
				if (Option.ServerType == MailServerType.BuiltIn)
				{
					smtpClient.UseSmartHost = false;
					smtpClient.DnsServers  = new string[]{Option.DNSServerAddress};
					smtpClient.HostName    = Option.HostName;
				}
				else
				{
					smtpClient.UseSmartHost = true;
					smtpClient.HostName     = Option.HostName;
					smtpClient.SmartHost    = Option.SMTPServerAddress;
					smtpClient.Port         = Convert.ToInt32(Option.SMTPServerPort);
				}
			
			
				MimeConstructor mime = new MimeConstructor();
				mime.To = rule.Recipients;
				mime.From = Option.DefaultFromEmailAddress;

				// Any result other than Ok, not only outright errors, gets the ERROR subject.
				if (task.Result.ResultValue == TaskResultValue.Ok)
				{
					mime.Subject = "Digital DBA Notification - *OK*";
				}
				else
				{
					mime.Subject = "Digital DBA Notification - *ERROR*";
				}

				mime.Body = "Task: " + task.TaskName + System.Environment.NewLine;
				mime.Body = mime.Body + "Completed on the database located at: " + task.AccessDB.PhysicalFile.FullName + System.Environment.NewLine;
				mime.Body = mime.Body + "Exit code: " + task.Result.ResultValue + System.Environment.NewLine;
				mime.Body = mime.Body + System.Environment.NewLine + task.Result.AdditionalInformation;

				// If the license file cannot be read, CurrentLicense is null, this line throws,
				// and the exception is logged without sending the message.
				if(License.LicenseManager.CurrentLicense.Type == License.LicenseType.Demo)
				{
					mime.Body = mime.Body + DemoMessage();
				}
				
				smtpClient.Send(mime.To, mime.From, mime.ConstructBinaryMime());
				
			}
			catch(Exception exc)
			{
				ExceptionLogger.Log(exc);
			}
		} // SendNotification
		
		public static void SendTestNotification(string[] emailAddress)
		{
			try
			{
			
				SMTP_Client smtpClient = new SMTP_Client();
				
				// Uses the same mail-server setup as SendNotification, so a change to one should
				// be made in both.
				if (Option.ServerType == MailServerType.BuiltIn)
				{
					smtpClient.UseSmartHost = false;
					smtpClient.DnsServers  = new string[]{Option.DNSServerAddress};
					smtpClient.HostName    = Option.HostName;
				}
				else
				{
					smtpClient.UseSmartHost = true;
					smtpClient.HostName     = Option.HostName;
					smtpClient.SmartHost    = Option.SMTPServerAddress;
					smtpClient.Port         = Convert.ToInt32(Option.SMTPServerPort);
				}
			
			
				MimeConstructor mime = new MimeConstructor();
				mime.To      = emailAddress;
				mime.From    = Option.DefaultFromEmailAddress;
				mime.Subject = "Test Notification";

				mime.Body    = "This is a test notification sent from Digital DBA at: " + System.DateTime.Now + System.Environment.NewLine;

				if(License.LicenseManager.CurrentLicense.Type == License.LicenseType.Demo)
				{
					mime.Body = mime.Body + DemoMessage();
				}
				
				smtpClient.Send(mime.To, mime.From, mime.ConstructBinaryMime());
				
			}
			catch(Exception exc)
			{
				ExceptionLogger.Log(exc);
			}
		} // sendTestNotification

		private static string DemoMessage()
		{
			string strExpDate; 
			string emailbody;

			// The expiry date is today plus the rounded days left, so it can differ by a day from
			// the exact trial end; the license file is read again here.
			DateTime current = System.DateTime.Today;
			current = current.AddDays(License.LicenseManager.CurrentLicense.DaysRemaining);
			strExpDate = current.ToShortDateString();

			emailbody = "";
			emailbody = emailbody + System.Environment.NewLine + System.Environment.NewLine;
			emailbody = emailbody + "----------------------------------------------------------------------";
			emailbody = emailbody + System.Environment.NewLine + "Thank you for evaluating Digital DBA.";
			emailbody = emailbody + System.Environment.NewLine + "The trial license will expire on " + strExpDate + ".";
			emailbody = emailbody + System.Environment.NewLine + "http://www.vendor.example/products/digitaldba";
			emailbody = emailbody + System.Environment.NewLine;
			return emailbody;
		} // Demo Message
		
	} // class
} // namespace
