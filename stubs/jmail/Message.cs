// Stand-in for the JMail COM mailer (jmail.Message), which this machine lacks: only the members
// that ServerMail.SendmailClass.SendByJmail calls, sending for real over SMTP through
// System.Net.Mail (the port comes from web.Config's mailSettings).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace jmail
{
	public class Message
	{
		readonly List<string> recipients = new List<string>();
		readonly List<string> copies = new List<string>();

		public string Charset { get; set; }
		public string From { get; set; }
		public string FromName { get; set; }
		public string ReplyTo { get; set; }
		public string Subject { get; set; }
		public string HTMLBody { get; set; }
		public string MailServerUserName { get; set; }
		public string MailServerPassWord { get; set; }

		public void AddRecipient(string email)
		{
			recipients.Add(email);
		}

		public void AddRecipientCC(string email)
		{
			copies.Add(email);
		}

		/// <summary>Sends through the SMTP server; throws when sending fails.</summary>
		public bool Send(string mailServer, bool enque)
		{
			Encoding encoding = Encoding.GetEncoding(Charset ?? "utf-8");
			using (MailMessage message = new MailMessage())
			{
				message.From = new MailAddress(From, FromName, encoding);
				if (!string.IsNullOrEmpty(ReplyTo))
				{
					message.ReplyToList.Add(ReplyTo);
				}
				recipients.ForEach(message.To.Add);
				copies.ForEach(message.CC.Add);
				message.Subject = Subject;
				message.SubjectEncoding = encoding;
				message.Body = HTMLBody;
				message.BodyEncoding = encoding;
				message.IsBodyHtml = true;
				SmtpClient client = new SmtpClient(mailServer);
				if (!string.IsNullOrEmpty(MailServerUserName))
				{
					client.Credentials = new NetworkCredential(MailServerUserName, MailServerPassWord);
				}
				client.Send(message);
			}
			return true;
		}

		public void Close()
		{
			recipients.Clear();
			copies.Clear();
		}
	}
}
