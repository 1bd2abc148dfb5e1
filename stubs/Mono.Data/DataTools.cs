// Stand-in for Mono.Data's DataTools.
using System.Data;

namespace Mono.Data
{
	public class DataTools
	{
		/// <summary>
		/// Adds a parameter of that name and type to the command and returns it, for the caller to
		/// set its Value.
		/// </summary>
		public static IDataParameter AddParameter(IDbCommand command, string name, DbType type)
		{
			IDataParameter parameter = command.CreateParameter();
			parameter.ParameterName = name;
			parameter.DbType = type;
			command.Parameters.Add(parameter);
			return parameter;
		}
	}
}
