// Stand-in for a command on a Microsoft Jet connection: a SQLite command through Mono.Data.Sqlite
// that also runs Jet's saved queries by name.
using System.Data;
using Mono.Data.Sqlite;

namespace Mono.Data
{
	internal class SavedQueryCommand : IDbCommand
	{
		private JetConnection connection;
		private SqliteCommand command;
		private CommandType commandType = CommandType.Text;
		private string commandText = "";

		public SavedQueryCommand(JetConnection connection)
		{
			this.connection = connection;
			command = connection.Sqlite.CreateCommand();
		}

		/// <summary>
		/// A StoredProcedure command runs the saved query named by its CommandText. Jet keeps saved
		/// queries in the database file itself; here they are the rows of its SavedQueries(Name,
		/// SQL) table, and the command's parameters bind by name (parName to @parName).
		/// </summary>
		private void SetSql()
		{
			if (commandType != CommandType.StoredProcedure)
			{
				command.CommandText = commandText;
				return;
			}
			using (SqliteCommand lookup = connection.Sqlite.CreateCommand())
			{
				lookup.Transaction = command.Transaction;
				lookup.CommandText = "SELECT SQL FROM SavedQueries WHERE Name = @Name";
				lookup.Parameters.AddWithValue("@Name", commandText);
				command.CommandText = (string)lookup.ExecuteScalar();
			}
		}

		public int ExecuteNonQuery()
		{
			SetSql();
			return command.ExecuteNonQuery();
		}

		public IDataReader ExecuteReader()
		{
			SetSql();
			return command.ExecuteReader();
		}

		public IDataReader ExecuteReader(CommandBehavior behavior)
		{
			SetSql();
			return command.ExecuteReader(behavior);
		}

		public object ExecuteScalar()
		{
			SetSql();
			return command.ExecuteScalar();
		}

		public void Prepare()
		{
			SetSql();
			command.Prepare();
		}

		public void Cancel()
		{
			command.Cancel();
		}

		public IDbDataParameter CreateParameter()
		{
			return command.CreateParameter();
		}

		public IDataParameterCollection Parameters
		{
			get { return command.Parameters; }
		}

		public CommandType CommandType
		{
			get { return commandType; }
			set { commandType = value; }
		}

		public string CommandText
		{
			get { return commandText; }
			set { commandText = value; }
		}

		public IDbConnection Connection
		{
			get { return connection; }
			set
			{
				connection = (JetConnection)value;
				command.Connection = connection.Sqlite;
			}
		}

		public IDbTransaction Transaction
		{
			get { return command.Transaction; }
			set { command.Transaction = (SqliteTransaction)value; }
		}

		public int CommandTimeout
		{
			get { return command.CommandTimeout; }
			set { command.CommandTimeout = value; }
		}

		public UpdateRowSource UpdatedRowSource
		{
			get { return command.UpdatedRowSource; }
			set { command.UpdatedRowSource = value; }
		}

		public void Dispose()
		{
			command.Dispose();
		}
	}
}
