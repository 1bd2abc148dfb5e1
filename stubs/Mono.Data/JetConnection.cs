// Stand-in for a Microsoft Jet connection (as Mono.Data hands it out): a SQLite connection through
// Mono.Data.Sqlite, whose commands run Jet's saved queries.
using System.Data;
using Mono.Data.Sqlite;

namespace Mono.Data
{
	internal class JetConnection : IDbConnection
	{
		internal SqliteConnection Sqlite;

		public JetConnection(string sqliteConnectionString)
		{
			Sqlite = new SqliteConnection(sqliteConnectionString);
		}

		/// <summary>
		/// A file that is not a database fails here, in SQLite's own open. Relationships are
		/// enforced, as Jet enforces them: SQLite keeps foreign keys off unless each connection
		/// turns them on.
		/// </summary>
		public void Open()
		{
			Sqlite.Open();
			using (SqliteCommand pragma = Sqlite.CreateCommand())
			{
				pragma.CommandText = "PRAGMA foreign_keys = ON";
				pragma.ExecuteNonQuery();
			}
		}

		public void Close()
		{
			Sqlite.Close();
		}

		public ConnectionState State
		{
			get { return Sqlite.State; }
		}

		public IDbTransaction BeginTransaction()
		{
			return Sqlite.BeginTransaction();
		}

		public IDbTransaction BeginTransaction(IsolationLevel il)
		{
			return Sqlite.BeginTransaction(il);
		}

		public IDbCommand CreateCommand()
		{
			return new SavedQueryCommand(this);
		}

		public string ConnectionString
		{
			get { return Sqlite.ConnectionString; }
			set { Sqlite.ConnectionString = value; }
		}

		public int ConnectionTimeout
		{
			get { return Sqlite.ConnectionTimeout; }
		}

		public string Database
		{
			get { return Sqlite.Database; }
		}

		public void ChangeDatabase(string databaseName)
		{
			Sqlite.ChangeDatabase(databaseName);
		}

		public void Dispose()
		{
			Sqlite.Dispose();
		}
	}
}
