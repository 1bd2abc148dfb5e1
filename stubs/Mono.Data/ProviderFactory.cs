// Stand-in for Mono.Data's ProviderFactory over the Microsoft Jet engine: the Data Source of a Jet
// connection string is opened as a SQLite file through Mono.Data.Sqlite.
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;

namespace Mono.Data
{
	public class ProviderFactory
	{
		/// <summary>
		/// Only the Data Source is used; the factory, the provider, the workgroup and the passwords
		/// are accepted and not checked, as SQLite has none. A missing file fails to open and is
		/// not created, as with Jet.
		/// </summary>
		public static IDbConnection CreateConnection(string connectionString)
		{
			DbConnectionStringBuilder jet = new DbConnectionStringBuilder();
			jet.ConnectionString = connectionString;
			// The program writes its paths with backslashes, and libsqlite3 sees no MONO_IOMAP.
			string file = ((string)jet["Data Source"]).Replace('\\', Path.DirectorySeparatorChar);
			return new JetConnection("Data Source=" + file + ";FailIfMissing=True");
		}

		/// <summary>
		/// The connection whose string is the appSettings entry of that name.
		/// </summary>
		public static IDbConnection CreateConnectionFromConfig(string name)
		{
			return CreateConnection(ConfigurationManager.AppSettings[name]);
		}

		public static IDbCommand CreateCommand(IDbConnection connection)
		{
			return connection.CreateCommand();
		}
	}
}
