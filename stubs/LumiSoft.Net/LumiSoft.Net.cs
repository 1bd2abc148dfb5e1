// Stand-in for the LumiSoft.Net mail library (MimeConstructor and SMTP_Client), with only the
// members that DigitalDBA's NotificationManager calls. MimeKit builds the message, MailKit's
// SmtpClient sends it, and DnsClient finds the mail exchangers of the recipients' domains.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using DnsClient;
using DnsClient.Protocol;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;

namespace LumiSoft.Net.Mime
{
	/// <summary>
	/// A plain-text message. Addresses may carry the space that follows a comma; it is trimmed.
	/// </summary>
	public class MimeConstructor
	{
		public string[] To { get; set; }
		public string From { get; set; }
		public string Subject { get; set; }
		public string Body { get; set; }

		/// <summary>
		/// Returns the whole message, headers and body, as bytes.
		/// </summary>
		public byte[] ConstructBinaryMime()
		{
			MimeMessage message = new MimeMessage();
			message.From.Add(MailboxAddress.Parse(From));
			foreach (string to in To)
			{
				message.To.Add(MailboxAddress.Parse(to.Trim()));
			}
			message.Subject = Subject;
			message.Body = new TextPart("plain") { Text = Body };

			using (MemoryStream stream = new MemoryStream())
			{
				message.WriteTo(stream);
				return stream.ToArray();
			}
		}
	}
}

namespace LumiSoft.Net.SMTP.Client
{
	/// <summary>
	/// Sends over plain SMTP (no TLS, no authentication), either to SmartHost at Port or, without
	/// UseSmartHost, to each recipient domain's mail exchanger on port 25, looked up through
	/// DnsServers. HostName is the name given in EHLO. A failure throws.
	/// </summary>
	public class SMTP_Client
	{
		public bool UseSmartHost { get; set; }
		public string SmartHost { get; set; }
		public int Port { get; set; }
		public string HostName { get; set; }
		public string[] DnsServers { get; set; }

		public void Send(string[] to, string from, byte[] message)
		{
			MimeMessage mime = MimeMessage.Load(new MemoryStream(message));
			MailboxAddress sender = MailboxAddress.Parse(from);
			List<MailboxAddress> recipients = to.Select(a => MailboxAddress.Parse(a.Trim())).ToList();

			if (UseSmartHost)
			{
				Deliver(SmartHost, Port, mime, sender, recipients);
			}
			else
			{
				foreach (IGrouping<string, MailboxAddress> domain in recipients.GroupBy(a => a.Domain, StringComparer.OrdinalIgnoreCase))
				{
					Deliver(MailExchanger(domain.Key), 25, mime, sender, domain);
				}
			}
		}

		/// <summary>
		/// The address of the domain's most preferred mail exchanger, both looked up through
		/// DnsServers.
		/// </summary>
		private string MailExchanger(string domain)
		{
			LookupClient dns = new LookupClient(DnsServers.Select(IPAddress.Parse).ToArray());
			MxRecord mx = dns.Query(domain, QueryType.MX).Answers.MxRecords().OrderBy(r => r.Preference).First();
			return dns.Query(mx.Exchange.Value, QueryType.A).Answers.ARecords().First().Address.ToString();
		}

		private void Deliver(string host, int port, MimeMessage message, MailboxAddress sender, IEnumerable<MailboxAddress> recipients)
		{
			using (SmtpClient smtp = new SmtpClient())
			{
				smtp.LocalDomain = HostName;
				smtp.Connect(host, port, SecureSocketOptions.None);
				smtp.Send(message, sender, recipients);
				smtp.Disconnect(true);
			}
		}
	}
}
