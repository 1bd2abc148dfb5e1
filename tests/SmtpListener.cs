/*
 * A minimal SMTP server for tests: it listens on loopback at a port the system picks, read back
 * through Port. A background thread takes one connection at a time and answers line by line. RCPT
 * TO adds an address, DATA collects lines up to a lone dot into one message, QUIT ends the
 * connection, and anything else gets 250. Dispose stops the listener, which makes the blocked
 * accept throw and ends the thread through the catch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DigitalDBA.Tests
{
	/// <summary>
	/// A small SMTP server on 127.0.0.1 that keeps the recipients and the messages it is given.
	/// </summary>
	public class SmtpListener : IDisposable
	{
		/// <summary>
		/// Port 0 lets the system choose a free port.
		/// </summary>
		private TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		public List<string> Recipients = new List<string>();
		public List<string> Messages = new List<string>();

		public SmtpListener()
		{
			listener.Start();
			Thread thread = new Thread(Serve);
			thread.IsBackground = true;
			thread.Start();
		}

		public int Port
		{
			get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
		}

		private void Serve()
		{
			try
			{
				while (true)
				{
					using (TcpClient client = listener.AcceptTcpClient())
					{
						StreamReader reader = new StreamReader(client.GetStream());
						StreamWriter writer = new StreamWriter(client.GetStream());
						// SMTP replies end in CRLF, and AutoFlush sends each one at once, since
						// the client waits for it before going on.
						writer.NewLine = "\r\n";
						writer.AutoFlush = true;
						writer.WriteLine("220 test");
						StringBuilder data = null;
						string line;
						while ((line = reader.ReadLine()) != null)
						{
							if (data != null && line != ".")
							{
								data.AppendLine(line);
								continue;
							}
							if (data != null)
							{
								// The lists are locked because the tests read them from another
								// thread.
								lock (this) { Messages.Add(data.ToString()); }
								data = null;
								writer.WriteLine("250 ok");
							}
							else if (line.StartsWith("RCPT TO:", StringComparison.OrdinalIgnoreCase))
							{
								lock (this) { Recipients.Add(line.Substring(8).Trim('<', '>', ' ')); }
								writer.WriteLine("250 ok");
							}
							else if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
							{
								data = new StringBuilder();
								writer.WriteLine("354 go on");
							}
							else if (line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase))
							{
								writer.WriteLine("221 bye");
								// Leaving the read loop closes this client; the outer loop then
								// waits for the next connection.
								break;
							}
							else
							{
								writer.WriteLine("250 test");
							}
						}
					}
				}
			}
			catch (Exception)
			{
				// The listener was stopped.
			}
		}

		public void Dispose()
		{
			listener.Stop();
		}
	}
}
