/*
 * Keeps the shared, in-memory list of watched MDB files in step with the Config.mdb file beside
 * the executable, using stored queries on one static connection. LoadFromConfigFile rebuilds the
 * list from qryMDBs. Add, RemoveMDB and UpdateMDB write to the database first and then change the
 * list, raising MDBAdded, MDBRemoved or MDBUpdated with the MDB as sender and null arguments.
 * Every database call holds connLock and leaves the connection closed in finally. Null arguments
 * throw, but database failures are logged and swallowed, so callers see only a missing event or,
 * from a failed insert, an ID of 0.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DigitalDBA.Utility;
using Mono.Data;

namespace DigitalDBA
{
	public class MDBList
	{
		/// <summary>
		/// Created once for the life of the process; each method opens it when needed and closes it
		/// again in its finally block.
		/// </summary>
		private static IDbConnection conn = ProviderFactory.CreateConnection("factory=System.Data.OleDb;Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + "\\Config.mdb;User Id=admin;Password=");
		/// <summary>
		/// Replaced wholesale by LoadFromConfigFile and by assigning MDBs, so a caller still
		/// holding the old ArrayList keeps a list that no longer changes.
		/// </summary>
		private static ArrayList mdbs = new ArrayList();
		/// <summary>
		/// Held around every use of conn, and also around the list adds and removes that follow
		/// database writes.
		/// </summary>
		private static object connLock = new object();
		/// <summary>
		/// Taken only where the list reference itself is replaced.
		/// </summary>
		private static object mdbsLock = new object();

		public static event EventHandler MDBAdded;
		public static event EventHandler MDBRemoved;
		public static event EventHandler MDBUpdated;

		/// <summary>
		/// Each construction reloads the shared static list; errors are logged, not thrown.
		/// </summary>
		public MDBList()
		{
			try
			{
				LoadFromConfigFile();
			}
			catch (Exception e)
			{
				ExceptionLogger.Log(e);
			}
		}

		public static ArrayList MDBs
		{
			get { return mdbs; }
			set
			{
				lock (mdbsLock)
				{
					mdbs = value;
				}
			}
		}

		/// <summary>
		/// Does the same as constructing a new MDBList: it rebuilds the shared static list, not any
		/// per-instance state.
		/// </summary>
		public void Refresh()
		{
			LoadFromConfigFile();
		}

		private void LoadFromConfigFile()
		{
			// Loads from two threads at start share the one connection, so they take connLock too.
			lock (connLock)
			{
				lock (mdbsLock)
				{
					// The list is emptied before the query runs, so if the open or the read fails,
					// the list stays empty or partial rather than keeping the old rows.
					mdbs = new ArrayList();
				}
				IDbCommand command = null;
				try
				{
					// A connection still connecting gets a single 200 ms pause before the state
					// test below.
					if (conn.State == ConnectionState.Connecting)
					{
						Thread.Sleep(200);
					}
					if (conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken)
					{
						conn.Open();
					}
					command = ProviderFactory.CreateCommand(conn);
					command.CommandType = CommandType.StoredProcedure;
					command.CommandText = "qryMDBs";
					using (IDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							// A file that has gone missing stays in the list, and so do the rows after
							// it; its tasks then report it.
							MDB mdb = new MDB();
							// Only the string columns read through Convert.ToString tolerate
							// DBNull, which becomes an empty string. A null in FilePath, or in a
							// numeric or yes/no column, throws and stops the load, keeping the
							// rows read so far.
							mdb.FilePath = (string)reader["FilePath"];
							mdb.MDBID = Convert.ToInt32(reader["MDBID"]);
							mdb.DBName = Convert.ToString(reader["DBName"]);
							mdb.Secure = Convert.ToBoolean(reader["Secure"]);
							mdb.WorkGroupFile = Convert.ToString(reader["WorkGroupFile"]);
							mdb.WorkGroupUser = Convert.ToString(reader["WorkGroupUser"]);
							mdb.WorkGroupUserPassword = Convert.ToString(reader["WorkGroupUserPassword"]);
							mdb.BackupLocation = Convert.ToString(reader["BackupLocation"]);
							mdb.DBPassword = Convert.ToString(reader["DBPassword"]);
							mdb.DBSecurity = Convert.ToBoolean(reader["DBSecurity"]);
							mdb.JetVersion = Convert.ToString(reader["JetVersion"]);
							mdb.ZipBackup = Convert.ToBoolean(reader["ZipBackup"]);
							mdb.AutoRepair = Convert.ToBoolean(reader["AutoRepair"]);
							mdb.NumberOfBackups = Convert.ToInt32(reader["NumberOfBackups"]);
							MDBs.Add(mdb);
						}
					}
				}
				catch (Exception e)
				{
					ExceptionLogger.Log(e);
				}
				finally
				{
					DBHelper.CloseCmdConnection(command);
				}
			}
		}

		public static int Add(MDB newMDB)
		{
			if (newMDB == null)
			{
				throw new ArgumentNullException("newMDB");
			}
			// The null and missing-file checks sit outside the try, so they reach the caller
			// instead of the log.
			if (!newMDB.PhysicalFile.Exists)
			{
				throw new FileNotFoundException();
			}
			IDbCommand command = null;
			int newID = 0;
			// The insert and the ID lookup run under the lock, as every other use of the
			// connection does.
			lock (connLock)
			{
				try
				{
					if (conn.State != ConnectionState.Open)
					{
						conn.Open();
					}
					command = ProviderFactory.CreateCommand(conn);
					command.CommandType = CommandType.StoredProcedure;
					command.CommandText = "qryAddMDB";
					// The insert runs in its own transaction, committed right after the query
					// succeeds.
					command.Transaction = command.Connection.BeginTransaction();
					DataTools.AddParameter(command, "parDBName", DbType.String).Value = newMDB.DBName;
					// The saved path is the normalised full path from PhysicalFile, not the raw
					// value that was set.
					DataTools.AddParameter(command, "parFilePath", DbType.String).Value = newMDB.PhysicalFile.FullName;
					DataTools.AddParameter(command, "parSecure", DbType.Boolean).Value = newMDB.Secure;
					DataTools.AddParameter(command, "parWorkGroupFile", DbType.String).Value = newMDB.WorkGroupFile;
					DataTools.AddParameter(command, "parWorkGroupUser", DbType.String).Value = newMDB.WorkGroupUser;
					DataTools.AddParameter(command, "parWorkGroupUserPassword", DbType.String).Value = newMDB.WorkGroupUserPassword;
					DataTools.AddParameter(command, "parDBSecurity", DbType.Boolean).Value = newMDB.DBSecurity;
					DataTools.AddParameter(command, "parDBPassword", DbType.String).Value = newMDB.DBPassword;
					DataTools.AddParameter(command, "parBackupLocation", DbType.String).Value = newMDB.BackupLocation;
					DataTools.AddParameter(command, "parJetVersion", DbType.String).Value = newMDB.JetVersion;
					DataTools.AddParameter(command, "parZipBackup", DbType.Boolean).Value = newMDB.ZipBackup;
					DataTools.AddParameter(command, "parAutoRepair", DbType.Boolean).Value = newMDB.AutoRepair;
					DataTools.AddParameter(command, "parNumberOfBackups", DbType.Int32).Value = newMDB.NumberOfBackups;
					command.ExecuteNonQuery();
					command.Transaction.Commit();
					// The connection is closed before LastMDBInDB, which opens it again under the
					// same lock.
					command.Connection.Close();
					// The new ID is read back as the last row in the table; the lock keeps any other
					// insert from coming in between.
					newID = LastMDBInDB();
					// LastMDBInDB returns 0 when its own query fails, so the new MDB can still be
					// listed with ID 0.
					newMDB.MDBID = newID;
					MDBs.Add(newMDB);
					if (MDBAdded != null)
					{
						// Raised while connLock is held. A handler on this thread may call back
						// into MDBList because the lock is reentrant, but other threads wait until
						// the handler returns.
						MDBAdded(newMDB, null);
					}
					return newID;
				}
				catch (Exception e)
				{
					ExceptionLogger.Log(e);
					// Any failure inside the try returns the ID reached so far, which is 0 if the
					// insert itself failed.
					return newID;
				}
				finally
				{
					if (command != null)
					{
						command.Dispose();
					}
					if (conn.State != ConnectionState.Closed)
					{
						conn.Close();
					}
				}
			}
		}

		/// <summary>
		/// Also called from Add while it holds connLock; Monitor locks are reentrant for the same
		/// thread, so this nested lock does not block. Returns the MDBID of the first row from
		/// qryLastMDB, or 0 after logging if the query fails or returns no row.
		/// </summary>
		private static int LastMDBInDB()
		{
			IDbCommand command = null;
			int lastID = 0;
			lock (connLock)
			{
				try
				{
					if (conn.State != ConnectionState.Open)
					{
						conn.Open();
					}
					command = ProviderFactory.CreateCommand(conn);
					command.CommandType = CommandType.StoredProcedure;
					command.CommandText = "qryLastMDB";
					using (IDataReader reader = command.ExecuteReader())
					{
						reader.Read();
						lastID = Convert.ToInt32(reader["MDBID"]);
					}
					conn.Close();
					return lastID;
				}
				catch (Exception e)
				{
					ExceptionLogger.Log(e);
					return lastID;
				}
				finally
				{
					if (conn.State != ConnectionState.Closed)
					{
						conn.Close();
					}
				}
			}
		}

		public static void RemoveMDB(MDB oldMDB)
		{
			if (oldMDB == null)
			{
				throw new ArgumentNullException("oldMDB");
			}
			IDbCommand command = null;
			lock (connLock)
			{
				try
				{
					if (conn.State != ConnectionState.Open)
					{
						conn.Open();
					}
					command = ProviderFactory.CreateCommand(conn);
					command.CommandType = CommandType.StoredProcedure;
					command.CommandText = "qryDeleteMDB";
					DataTools.AddParameter(command, "parMDBID", DbType.Int32).Value = oldMDB.MDBID;
					command.ExecuteNonQuery();
					// The connection is closed before the list changes, so the check in finally
					// then finds it already closed.
					conn.Close();
					// BinarySearch matches through MDB.CompareTo, so the list must be sorted by
					// MDBID. When no match is found, the negative index makes RemoveAt throw; that
					// is logged, and the row is already gone from the database.
					MDBs.RemoveAt(MDBs.BinarySearch(oldMDB));
					if (MDBRemoved != null)
					{
						MDBRemoved(oldMDB, null);
					}
				}
				catch (Exception e)
				{
					ExceptionLogger.Log(e);
				}
				finally
				{
					if (conn.State != ConnectionState.Closed)
					{
						conn.Close();
					}
				}
			}
		}

		/// <summary>
		/// Rewrites every column of the row with this MDBID; MDBs itself is not changed here.
		/// </summary>
		public static void UpdateMDB(MDB updatedMDB)
		{
			if (updatedMDB == null)
			{
				throw new ArgumentNullException("updatedMDB");
			}
			IDbCommand command = null;
			lock (connLock)
			{
				try
				{
					if (conn.State != ConnectionState.Open)
					{
						conn.Open();
					}
					command = ProviderFactory.CreateCommand(conn);
					command.CommandType = CommandType.StoredProcedure;
					command.CommandText = "qryUpdateMDB";
					command.Transaction = command.Connection.BeginTransaction();
					DataTools.AddParameter(command, "parMDBID", DbType.Int32).Value = updatedMDB.MDBID;
					DataTools.AddParameter(command, "parDBName", DbType.String).Value = updatedMDB.DBName;
					DataTools.AddParameter(command, "parFilePath", DbType.String).Value = updatedMDB.PhysicalFile.FullName;
					DataTools.AddParameter(command, "parSecure", DbType.Boolean).Value = updatedMDB.Secure;
					DataTools.AddParameter(command, "parWorkGroupFile", DbType.String).Value = updatedMDB.WorkGroupFile;
					DataTools.AddParameter(command, "parWorkGroupUser", DbType.String).Value = updatedMDB.WorkGroupUser;
					DataTools.AddParameter(command, "parWorkGroupUserPassword", DbType.String).Value = updatedMDB.WorkGroupUserPassword;
					DataTools.AddParameter(command, "parDBSecurity", DbType.Boolean).Value = updatedMDB.DBSecurity;
					DataTools.AddParameter(command, "parDBPassword", DbType.String).Value = updatedMDB.DBPassword;
					DataTools.AddParameter(command, "parBackupLocation", DbType.String).Value = updatedMDB.BackupLocation;
					DataTools.AddParameter(command, "parJetVersion", DbType.String).Value = updatedMDB.JetVersion;
					DataTools.AddParameter(command, "parZipBackup", DbType.Boolean).Value = updatedMDB.ZipBackup;
					DataTools.AddParameter(command, "parAutoRepair", DbType.Boolean).Value = updatedMDB.AutoRepair;
					DataTools.AddParameter(command, "parNumberOfBackups", DbType.Int32).Value = updatedMDB.NumberOfBackups;
					command.ExecuteNonQuery();
					command.Transaction.Commit();
					if (MDBUpdated != null)
					{
						MDBUpdated(updatedMDB, null);
					}
				}
				catch (Exception e)
				{
					ExceptionLogger.Log(e);
				}
				finally
				{
					if (command != null)
					{
						command.Dispose();
					}
					if (conn.State != ConnectionState.Closed)
					{
						conn.Close();
					}
				}
			}
		}

		/// <summary>
		/// Scans the list without a lock and returns the first MDB with that ID, or null when none
		/// matches.
		/// </summary>
		public static MDB GetMDBByID(int MDB_ID)
		{
			foreach (MDB mdb in MDBs)
			{
				if (mdb.MDBID == MDB_ID)
				{
					return mdb;
				}
			}
			return null;
		}
	}
}
