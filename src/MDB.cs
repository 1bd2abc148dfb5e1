/*
 * Describes one Jet database file that the tool watches, along with its per-file settings, and
 * builds a Jet OLE DB connection from those settings on demand. Corrupt and ConnectionError each
 * open a throwaway connection through CreateConnection and close it in finally, so every read of
 * either one costs a real open. Paths go through PhysicalFile, a fresh FileInfo per call, so
 * existence and size reflect the disk at read time. Equals and CompareTo compare different things:
 * Equals matches full paths, while CompareTo orders by MDBID, which is what MDBList's BinarySearch
 * depends on.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using Mono.Data;

namespace DigitalDBA
{
	public class MDB : IComparable
	{
		private IDbConnection conn;
		private string dbname;
		private string filepath;
		private int mdbid = 0;
		private bool secure = false;
		private string workgroupfile = "";
		private string workgroupuser = "";
		private string workgroupuserpassword = "";
		private bool dbsecurity = false;
		private string dbpassword = "";
		private string backuplocation = "";
		private string jetversion = "";
		private bool zipbackup = false;
		private bool autorepair = false;
		private string dbfactory = "factory=System.Data.OleDb;";
		private string dbprovider = "Provider=Microsoft.Jet.OLEDB.4.0;";
		private string dbdatasource = "Data Source=";
		private string connstring = "";
		private int numberofbackups = 5;

		/// <summary>
		/// Only this constructor checks that the file exists; the parameterless one, used when
		/// loading saved rows, accepts any path later set through FilePath.
		/// </summary>
		public MDB(string filePath)
		{
			if (File.Exists(filePath))
			{
				filepath = filePath;
				return;
			}
			throw new FileNotFoundException();
		}

		public MDB()
		{
		}

		public string DBName
		{
			get { return dbname; }
			set { dbname = value; }
		}

		public bool DBSecurity
		{
			get { return dbsecurity; }
			set { dbsecurity = value; }
		}

		public bool ZipBackup
		{
			get { return zipbackup; }
			set { zipbackup = value; }
		}

		public bool AutoRepair
		{
			get { return autorepair; }
			set { autorepair = value; }
		}

		public int NumberOfBackups
		{
			get { return numberofbackups; }
			set { numberofbackups = value; }
		}

		public string DBPassword
		{
			get { return dbpassword; }
			set { dbpassword = value; }
		}

		public string JetVersion
		{
			get { return jetversion; }
			set { jetversion = value; }
		}

		/// <summary>
		/// An empty stored location reads as the current Option default. Setting an empty value
		/// stores the default as it is at that moment, so later changes to the default no longer
		/// reach this MDB.
		/// </summary>
		public string BackupLocation
		{
			get
			{
				if (backuplocation.Length > 0)
				{
					return backuplocation;
				}
				return Option.DefaultBackupLocation;
			}
			set
			{
				if (value.Length > 0)
				{
					backuplocation = value;
					return;
				}
				backuplocation = Option.DefaultBackupLocation;
			}
		}

		public FileInfo PhysicalFile
		{
			get { return new FileInfo(filepath); }
			set { }
		}

		/// <summary>
		/// A successful open means not corrupt. An OleDbException carrying either of the two listed
		/// error codes also counts as not corrupt. Any other OleDbException, or any other exception
		/// type, counts as corrupt.
		/// </summary>
		public bool Corrupt
		{
			get
			{
				try
				{
					CreateConnection();
					return false;
				}
				catch (OleDbException e)
				{
					if (e.ErrorCode == -2147217843 || e.ErrorCode == -2147467259)
					{
						return false;
					}
					return true;
				}
				catch (Exception)
				{
					return true;
				}
				finally
				{
					if (conn != null)
					{
						conn.Close();
						conn.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Returns null when the open succeeds, or the OleDbException it raised. Other exception
		/// types pass through to the caller after the finally block runs.
		/// </summary>
		public OleDbException ConnectionError
		{
			get
			{
				try
				{
					CreateConnection();
					return null;
				}
				catch (OleDbException e)
				{
					return e;
				}
				finally
				{
					if (conn != null)
					{
						conn.Close();
						conn.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Example with no workgroup file and no password:
		/// factory=System.Data.OleDb;Provider=Microsoft.Jet.OLEDB.4.0;Data
		/// Source=C:\data\a.mdb;User ID=admin;Password= . With a workgroup file, the user comes
		/// from WorkGroupUser, which falls back to Admin when empty.
		/// </summary>
		private void CreateConnection()
		{
			try
			{
				connstring = dbfactory + dbprovider + dbdatasource + PhysicalFile.FullName;
				if (WorkGroupFile.Length > 0)
				{
					connstring = connstring + ";Jet OLEDB:System Database=" + WorkGroupFile + ";User ID=" + WorkGroupUser + ";Password=" + WorkGroupUserPassword;
				}
				else
				{
					connstring += ";User ID=admin;Password=";
				}
				if (DBPassword.Length > 0)
				{
					connstring = connstring + ";Database Password=" + DBPassword;
				}
				conn = ProviderFactory.CreateConnection(connstring);
				conn.Open();
			}
			catch (Exception)
			{
				throw;
			}
		}

		public bool Secure
		{
			get { return secure; }
			set { secure = value; }
		}

		public string WorkGroupFile
		{
			get { return workgroupfile; }
			set { workgroupfile = value; }
		}

		public string WorkGroupUser
		{
			get
			{
				if (workgroupuser.Length > 0)
				{
					return workgroupuser;
				}
				return "Admin";
			}
			set { workgroupuser = value; }
		}

		public string WorkGroupUserPassword
		{
			get { return workgroupuserpassword; }
			set { workgroupuserpassword = value; }
		}

		public long FileSize
		{
			get { return PhysicalFile.Length; }
			set { }
		}

		public int MDBID
		{
			get { return mdbid; }
			set { mdbid = value; }
		}

		public string FilePath
		{
			get { return PhysicalFile.FullName; }
			set { filepath = value; }
		}

		/// <summary>
		/// Compares full paths with ordinal, case-sensitive string equality, so the same file
		/// spelled with different letter case counts as a different MDB.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}
			MDB other = (MDB)obj;
			return PhysicalFile.FullName == other.PhysicalFile.FullName;
		}

		public override int GetHashCode()
		{
			return 0;
		}

		/// <summary>
		/// Orders by MDBID only. A null argument throws NullReferenceException, and a non-MDB
		/// argument throws InvalidCastException from the cast.
		/// </summary>
		public int CompareTo(object obj)
		{
			MDB other = (MDB)obj;
			return MDBID.CompareTo(other.MDBID);
		}
	}
}
