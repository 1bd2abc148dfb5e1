// Stand-in for Microsoft's JetComp.exe: called as CompactMDBTask calls it,
// -src: "<file>" -dest: "<file>" -v4 [-u user -p password -y workgroup] [-w password], it writes a
// compacted copy of the source database to the destination through SQLite (VACUUM INTO). The
// format, workgroup and password switches are accepted and not used: SQLite has none of them.
using System;
using Mono.Data.Sqlite;

namespace JetComp
{
	internal class Program
	{
		/// <summary>
		/// Exits 0 when the copy is written; on any failure it prints why and exits 1.
		/// </summary>
		private static int Main(string[] args)
		{
			try
			{
				string source = args[Array.IndexOf(args, "-src:") + 1];
				string destination = args[Array.IndexOf(args, "-dest:") + 1];
				using (SqliteConnection connection = new SqliteConnection("Data Source=" + source + ";FailIfMissing=True"))
				{
					connection.Open();
					using (SqliteCommand command = connection.CreateCommand())
					{
						command.CommandText = "VACUUM INTO @dest";
						command.Parameters.AddWithValue("@dest", destination);
						command.ExecuteNonQuery();
					}
				}
				return 0;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("JetComp: " + e.Message);
				return 1;
			}
		}
	}
}
