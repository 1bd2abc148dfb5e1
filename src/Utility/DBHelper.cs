/*
 * Builds a command on a fresh connection from the ConnString_Config setting, opened before return.
 * The caller owns that connection and releases it with CloseCmdConnection, and opening failures
 * reach the caller.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using Mono.Data;

namespace DigitalDBA.Utility
{
	/// <summary>
	/// Summary description for DBHelper.
	/// </summary>
	public class DBHelper
	{
		public DBHelper()			
		{

		}

		public static IDbCommand GetCommand(CommandType cmdType, string commandName)
		{
			try
			{
                IDbConnection conn = Mono.Data.ProviderFactory.CreateConnectionFromConfig("ConnString_Config");
				conn.Open();
				IDbCommand cmd = Mono.Data.ProviderFactory.CreateCommand(conn);
				cmd.CommandType = cmdType;				
				cmd.CommandText = commandName;					
				return cmd;													
			}
			catch(Exception ex) 
			{
				throw ex;				
			}			
		}

		public static void CloseCmdConnection(IDbCommand sCmd)
		{
			// Closes the connection only if it is not already closed, and leaves the command
			// itself undisposed.
			if(sCmd.Connection.State!=ConnectionState.Closed)	
                sCmd.Connection.Close();
		}
	}
}
