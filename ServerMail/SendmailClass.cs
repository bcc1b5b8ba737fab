/*
 * Sends one HTML mail in UTF-8 by either of two routes: the jmail component or System.Net.Mail's
 * SmtpClient. Both methods take the same arguments in the same order, so a caller can switch
 * routes without other changes. Both turn any exception into false, so the caller never sees why a
 * send failed.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace ServerMail
{
	/// <summary>
	/// 发送邮件：each method is true when the mail went out and false when sending failed. An
	/// empty replyTo or cc is left out; the SMTP port comes from web.Config's mailSettings.
	/// </summary>
	public class SendmailClass
	{
		/// <summary>
		/// The result is whatever Send reports. The finally block closes the message whether Send
		/// returned true or false or threw.
		/// </summary>
		public bool SendByJmail(string smtpServer, string userName, string password, string fromEmail, string fromName, string replyTo, string toEmail, string cc, string subject, string htmlBody)
		{
			jmail.Message message = new jmail.Message();
			try
			{
				message.Charset = "utf-8";
				message.From = fromEmail;
				message.FromName = fromName;
				if (!string.IsNullOrEmpty(replyTo))
				{
					message.ReplyTo = replyTo;
				}
				message.AddRecipient(toEmail);
				if (!string.IsNullOrEmpty(cc))
				{
					message.AddRecipientCC(cc);
				}
				message.Subject = subject;
				message.HTMLBody = htmlBody;
				message.MailServerUserName = userName;
				message.MailServerPassWord = password;
				return message.Send(smtpServer, false);
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				message.Close();
			}
		}

		/// <summary>
		/// The result is true only when client.Send returns without throwing. A malformed From, To,
		/// CC or ReplyTo address throws while it is parsed, and that also gives false.
		/// </summary>
		public bool SendByNetMail(string smtpServer, string userName, string password, string fromEmail, string fromName, string replyTo, string toEmail, string cc, string subject, string htmlBody)
		{
			try
			{
				using (MailMessage message = new MailMessage())
				{
					message.From = new MailAddress(fromEmail, fromName, Encoding.UTF8);
					if (!string.IsNullOrEmpty(replyTo))
					{
						message.ReplyToList.Add(replyTo);
					}
					// MailAddressCollection.Add splits a comma-separated string, so toEmail and cc
					// may each hold several addresses.
					message.To.Add(toEmail);
					if (!string.IsNullOrEmpty(cc))
					{
						message.CC.Add(cc);
					}
					message.Subject = subject;
					message.SubjectEncoding = Encoding.UTF8;
					message.Body = htmlBody;
					message.BodyEncoding = Encoding.UTF8;
					message.IsBodyHtml = true;
					SmtpClient client = new SmtpClient(smtpServer);
					// With an empty userName no credentials are set and password is ignored, so
					// the server must accept mail without authentication.
					if (!string.IsNullOrEmpty(userName))
					{
						client.Credentials = new NetworkCredential(userName, password);
					}
					client.Send(message);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
