/*
 * Keeps the license in license.lic beside the executable as a one-row XML dataset, where Value1
 * holds the encrypted key and Value2 the encrypted start time. CurrentLicense decrypts both into a
 * License. SaveLicense and InitializeTrialLicense overwrite that row and need the file to exist
 * already, while GenerateUninitializedLicense builds it from scratch.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DigitalDBA.Utility;

namespace DigitalDBA.License
{
	public class LicenseManager
	{
		public LicenseManager()
		{
		}

		public static License CurrentLicense
		{
			get
			{
				try
				{
					DataSet ds = new DataSet();
					ds.ReadXml(Application.StartupPath + @"\license.lic");
					License license = new License(Encryption64.Decrypt(ds.Tables[0].Rows[0]["Value1"].ToString(),"LICENSE_ENCRYPTION_KEY"));
					license.StartDate = Convert.ToDateTime(Encryption64.Decrypt(ds.Tables[0].Rows[0]["Value2"].ToString(),"LICENSE_ENCRYPTION_KEY"));
					return license;
				}					
				catch(Exception ex)
				{
					ExceptionLogger.Log(ex);
					// Any failure, including a missing or empty file, is logged and yields null
					// rather than throwing.
					return null;
				}
			}
		} // CurrentLicense

		public static event EventHandler Updated;	

		public static void SaveLicense(License lic)
		{
			try
			{
				DataSet ds = new DataSet();
				ds.ReadXml(Application.StartupPath + @"\license.lic");

				ds.Tables[0].Rows[0]["Value1"] = Encryption64.Encrypt(lic.KeyValue,"LICENSE_ENCRYPTION_KEY");
				// Saving any key, full or not, restarts the trial clock at the current time.
				ds.Tables[0].Rows[0]["Value2"] = Encryption64.Encrypt(System.DateTime.Now.ToString(),"LICENSE_ENCRYPTION_KEY");
				ds.Tables[0].AcceptChanges();
				ds.WriteXml(Application.StartupPath + @"\license.lic");
				// Listeners get a null sender and null args. Only SaveLicense raises this event,
				// so the other writers change the file silently.
				if(Updated != null)
					Updated(null,null);
			}
			catch(Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
		} // SaveLicense

		public static void InitializeTrialLicense()
		{
			try
			{
				DataSet ds = new DataSet();
				ds.ReadXml(Application.StartupPath + @"\license.lic");

				ds.Tables[0].Rows[0]["Value1"] = Encryption64.Encrypt("DEMO","LICENSE_ENCRYPTION_KEY");
				ds.Tables[0].Rows[0]["Value2"] = Encryption64.Encrypt(System.DateTime.Now.ToString(),"LICENSE_ENCRYPTION_KEY");
				ds.Tables[0].AcceptChanges();
				ds.WriteXml(Application.StartupPath + @"\license.lic");	
			}
			catch(Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
		} // InitializeTrialLicense

		private static void GenerateUninitializedLicense()
		{
			try
			{
				// The dataset is built in memory because no file may exist yet. The dataset, table
				// and column names become the XML element names that the readers later load.
				DataSet ds = new DataSet("DigitalDBALicense");
				ds.Tables.Add("License");
				ds.Tables[0].Columns.Add("Value1");
				ds.Tables[0].Columns.Add("Value2");
				DataRow dr = ds.Tables[0].NewRow();
				dr["Value1"] = Encryption64.Encrypt("Uninitialized","LICENSE_ENCRYPTION_KEY");
				dr["Value2"] = Encryption64.Encrypt(System.DateTime.Now.ToString(),"LICENSE_ENCRYPTION_KEY");
				ds.Tables[0].Rows.Add(dr);				
				ds.WriteXml(Application.StartupPath + @"\license.lic");	
			}
			catch(Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
		}
	} // class
} // namespace
