// Small replacement for OpenPop.NET's MessageHeader, written for this suite with only the members
// Bramero.Messenger.Lib calls, read from a MimeKit message.
using System;
using System.Collections.Generic;
using System.Net.Mail;
using MimeKit;

namespace OpenPop.Mime.Header
{
    /// <summary>
    /// The headers of a message.
    /// </summary>
    public class MessageHeader
    {
        /// <summary>
        /// The Message-ID without angle brackets, or null.
        /// </summary>
        public string MessageId { get; private set; }

        /// <summary>
        /// The first From address, or null.
        /// </summary>
        public RfcMailAddress From { get; private set; }

        /// <summary>
        /// The Date header in UTC (DateTime.MinValue when there is none).
        /// </summary>
        public DateTime DateSent { get; private set; }

        public string Subject { get; private set; }

        public List<RfcMailAddress> Cc { get; private set; }

        public List<RfcMailAddress> Bcc { get; private set; }

        /// <summary>
        /// The addresses of the Disposition-Notification-To header (a return-receipt request).
        /// </summary>
        public List<RfcMailAddress> DispositionNotificationTo { get; private set; }

        /// <summary>
        /// The media type of the message body (e.g. multipart/report for delivery reports).
        /// </summary>
        public System.Net.Mime.ContentType ContentType { get; private set; }

        /// <summary>
        /// The Importance header.
        /// </summary>
        public MailPriority Importance { get; private set; }

        internal MessageHeader(MimeMessage mime)
        {
            MessageId = mime.MessageId;
            foreach (MailboxAddress mailbox in mime.From.Mailboxes)
            {
                From = new RfcMailAddress(mailbox);
                break;
            }
            DateSent = mime.Date == DateTimeOffset.MinValue ? DateTime.MinValue : mime.Date.UtcDateTime;
            Subject = mime.Subject;
            Cc = ToList(mime.Cc);
            Bcc = ToList(mime.Bcc);
            InternetAddressList notificationTo;
            string notificationHeader = mime.Headers[HeaderId.DispositionNotificationTo];
            if (notificationHeader != null && InternetAddressList.TryParse(notificationHeader, out notificationTo))
                DispositionNotificationTo = ToList(notificationTo);
            else
                DispositionNotificationTo = new List<RfcMailAddress>();
            ContentType = new System.Net.Mime.ContentType(mime.Body != null ? mime.Body.ContentType.MimeType : "text/plain");
            switch (mime.Importance)
            {
                case MessageImportance.High: Importance = MailPriority.High; break;
                case MessageImportance.Low: Importance = MailPriority.Low; break;
                default: Importance = MailPriority.Normal; break;
            }
        }

        static List<RfcMailAddress> ToList(InternetAddressList addresses)
        {
            List<RfcMailAddress> list = new List<RfcMailAddress>();
            foreach (MailboxAddress mailbox in addresses.Mailboxes)
                list.Add(new RfcMailAddress(mailbox));
            return list;
        }
    }
}
