/*
 * Classifies a license key as full, demo, uninitialized or invalid, and measures a trial from its
 * start date. StartDate must be set before DaysRemaining or Expired is read, or the trial counts
 * from DateTime.MinValue and is already over.
 */
using System;
using System.Windows.Forms;
using DigitalDBA.Utility;

namespace DigitalDBA.License
{
	public class License
	{
		private string keyvalue;
		private DateTime startdate;
		private double trialperiod = 15.0;
		
		public License(string Key)
		{
			keyvalue = Key;
		} // constructor	

		public string KeyValue
		{
			get { return keyvalue; }
			set { keyvalue = value; }
		}
		
		public DateTime StartDate
		{
			set { startdate = value; }
		}
		
		public LicenseType Type
		{
			get 
			{
				if(verifyLicense(this.keyvalue))
					return LicenseType.Full;
				else if(this.keyvalue == "DEMO")
					return LicenseType.Demo;
				else if(this.keyvalue == "Uninitialized")
					return LicenseType.Uninitialized;
				else
					return LicenseType.Invalid;
			}
		}

		public int DaysRemaining
		{
			get
			{
				// Convert.ToInt32 rounds to the nearest whole day, so 14.6 days left reads as 15;
				// this count ignores the license type.
				DateTime expirationDate = this.startdate.AddDays(trialperiod);
				if(expirationDate > System.DateTime.Now)
					return Convert.ToInt32((expirationDate - System.DateTime.Now).TotalDays);
				else
					return 0;	

			}
		}

		public bool Expired
		{
			get
			{
				// A full key never expires, and a demo key is live only inside the trial window;
				// uninitialized and invalid keys always report expired.
				if(this.Type == LicenseType.Full)
				{
					return false;
				}
				else if(startdate.AddDays(this.trialperiod) > System.DateTime.Now && this.Type == LicenseType.Demo)
				{
					return false;
				}
				else
					return true;
			}
		} // Expired

		private bool verifyLicense(string licenseNbr)
		{
			try
			{
				int totalNum = 7;
				// A full key is seven single digits followed by a two-digit checksum, nine
				// characters in all; any non-digit makes Convert throw, which is logged and
				// counted as a failed check.
				if(licenseNbr.Length != totalNum + 2)
					return false;
				int num = 0;
				int checkNum = 5;
				int lastDigits = Convert.ToInt32(licenseNbr.Substring(licenseNbr.Length - 2,2));
				
				for(int i=0;i<totalNum;i++)
					num += Convert.ToInt32(licenseNbr.Substring(i,1));
				
				num = num + checkNum - 1;
			
				if(num == lastDigits)
					return true;
				else
					return false;
			}
			catch(Exception ex)
			{
				ExceptionLogger.Log(ex);
				return false;
			}
		} // verifyLicense

	} // class
} // namespace
