/*
 * Holds the application's global settings in static fields, loaded from the XML file options.opt
 * beside the executable and written back to it. The static constructor runs Refresh, so the first
 * use of any Option member reads the file. Update and InitializeOptionFile both reread the file to
 * reuse its existing row and columns, overwrite the values, write the file out, and then add or
 * remove a registry Run entry for autostart. The application context checks Initialized at startup
 * and calls InitializeOptionFile when it is false. Failures are logged and swallowed; in Refresh,
 * fields set before the failing column keep their new values.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using DigitalDBA.Utility;
using Microsoft.Win32;

namespace DigitalDBA
{
	public class Option
	{
		private static string smtpserveraddress;
		private static string smtpserverport;
		private static string dnsserveraddress;
		private static string defaultfromemailaddress;
		private static string defaultrecipientemailaddress;
		private static string hostname;
		private static bool startwithwindows;
		private static string defaultbackuplocation;
		private static MailServerType servertype;
		private static bool initialized;

		static Option()
		{
			Refresh();
		}

		/// <summary>
		/// Ignores any DTD and sets no XML resolver, so no external resources are fetched. The file
		/// must already exist, or XmlReader.Create throws.
		/// </summary>
		private static DataSet ReadOptionFile()
		{
			DataSet options = new DataSet("DigitalDBAOptions");
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.XmlResolver = null;
			using (XmlReader reader = XmlReader.Create(Application.StartupPath + "\\options.opt", settings))
			{
				options.ReadXml(reader);
			}
			return options;
		}

		public static void Refresh()
		{
			try
			{
				DataSet options = ReadOptionFile();
				// Only the first row of the first table is used; a file with no table or no row
				// throws here, and the exception is logged.
				DataRow row = options.Tables[0].Rows[0];
				// The direct string casts throw if a column is missing or holds DBNull, which ends
				// the load at that column.
				SMTPServerAddress = (string)row["SMTPServerAddress"];
				DNSServerAddress = (string)row["DNSServerAddress"];
				SMTPServerPort = (string)row["SMTPServerPort"];
				DefaultFromEmailAddress = (string)row["DefaultFromEmailAddress"];
				DefaultRecipientEmailAddress = (string)row["DefaultRecipientEmailAddress"];
				StartWithWindows = Convert.ToBoolean(row["StartWithWindows"]);
				DefaultBackupLocation = (string)row["DefaultBackupLocation"];
				// Only the exact text BuiltIn selects the built-in server; any other value,
				// including a misspelling, means SMTP.
				if ((string)row["MailServerType"] == "BuiltIn")
				{
					ServerType = MailServerType.BuiltIn;
				}
				else
				{
					ServerType = MailServerType.SMTP;
				}
				HostName = (string)row["HostName"];
				Initialized = Convert.ToBoolean(row["Initialized"]);
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}
		}

		public static string SMTPServerAddress
		{
			get { return smtpserveraddress; }
			set { smtpserveraddress = value; }
		}

		public static bool Initialized
		{
			get { return initialized; }
			set { initialized = value; }
		}

		public static string HostName
		{
			get { return hostname; }
			set { hostname = value; }
		}

		public static string SMTPServerPort
		{
			get { return smtpserverport; }
			set { smtpserverport = value; }
		}

		public static string DNSServerAddress
		{
			get { return dnsserveraddress; }
			set { dnsserveraddress = value; }
		}

		public static string DefaultFromEmailAddress
		{
			get { return defaultfromemailaddress; }
			set { defaultfromemailaddress = value; }
		}

		public static string DefaultRecipientEmailAddress
		{
			get { return defaultrecipientemailaddress; }
			set { defaultrecipientemailaddress = value; }
		}

		public static string DefaultBackupLocation
		{
			get { return defaultbackuplocation; }
			set { defaultbackuplocation = value; }
		}

		public static bool StartWithWindows
		{
			get { return startwithwindows; }
			set { startwithwindows = value; }
		}

		public static MailServerType ServerType
		{
			get { return servertype; }
			set { servertype = value; }
		}

		/// <summary>
		/// Adds a value under the HKLM Run key only when keyName is absent, so an existing entry
		/// with another path is kept. A denied open is logged and returns. If the key is missing,
		/// OpenSubKey returns null and the next call throws, which is logged.
		/// </summary>
		private static void EnableAutoStart(string keyName, string appPath)
		{
			RegistryKey localMachine = Registry.LocalMachine;
			RegistryKey runKey;
			try
			{
				runKey = localMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
				localMachine.Close();
				return;
			}
			try
			{
				if (runKey.GetValue(keyName) == null)
				{
					runKey.SetValue(keyName, appPath);
				}
				runKey.Close();
				localMachine.Close();
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}
		}

		/// <summary>
		/// DeleteValue is told not to throw when keyName is absent, so disabling an entry that is
		/// not there is not an error.
		/// </summary>
		private static void DisableAutoStart(string keyName)
		{
			RegistryKey localMachine = Registry.LocalMachine;
			RegistryKey runKey;
			try
			{
				runKey = localMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
				localMachine.Close();
				return;
			}
			try
			{
				runKey.DeleteValue(keyName, false);
				runKey.Close();
				localMachine.Close();
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}
		}

		/// <summary>
		/// Rereads the file to get a row with the saved columns, then overwrites it with the
		/// current static values, so whatever was set through the properties since loading is what
		/// gets saved.
		/// </summary>
		public static void Update()
		{
			try
			{
				DataSet options = ReadOptionFile();
				DataRow row = options.Tables[0].Rows[0];
				row["SMTPServerAddress"] = SMTPServerAddress;
				row["DNSServerAddress"] = DNSServerAddress;
				row["SMTPServerPort"] = SMTPServerPort;
				row["DefaultFromEmailAddress"] = DefaultFromEmailAddress;
				row["DefaultRecipientEmailAddress"] = DefaultRecipientEmailAddress;
				row["StartWithWindows"] = StartWithWindows;
				row["DefaultBackupLocation"] = DefaultBackupLocation;
				row["MailServerType"] = ServerType;
				row["HostName"] = HostName;
				row["Initialized"] = Initialized;
				options.Tables[0].AcceptChanges();
				options.WriteXml(Application.StartupPath + "\\options.opt");
				// Autostart is applied again on every save, so the registry follows
				// StartWithWindows each time.
				if (StartWithWindows)
				{
					EnableAutoStart("DigitalDBA", Application.ExecutablePath);
				}
				else
				{
					DisableAutoStart("DigitalDBA");
				}
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}
		}

		public static void InitializeOptionFile()
		{
			try
			{
				DataSet options = ReadOptionFile();
				DataRow row = options.Tables[0].Rows[0];
				// Marking the file initialized makes the startup check skip this method on later
				// runs.
				row["Initialized"] = true;
				row["SMTPServerAddress"] = "NA";
				row["DNSServerAddress"] = "203.0.113.18";
				row["SMTPServerPort"] = "25";
				row["DefaultFromEmailAddress"] = "DigitalDBA@" + Environment.UserDomainName + ".com";
				row["DefaultRecipientEmailAddress"] = Environment.UserName + "@" + Environment.UserDomainName + ".com";
				row["StartWithWindows"] = true;
				row["DefaultBackupLocation"] = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\DigitalDBA";
				row["MailServerType"] = MailServerType.BuiltIn;
				row["HostName"] = Environment.MachineName;
				options.Tables[0].AcceptChanges();
				options.WriteXml(Application.StartupPath + "\\options.opt");
				// Autostart is enabled directly here, matching the StartWithWindows value of true
				// written just above.
				EnableAutoStart("DigitalDBA", Application.ExecutablePath);
				Refresh();
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}
		}
	}
}
