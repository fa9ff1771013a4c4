// Small replacement for OpenPop.NET's Pop3Client, written for this suite with only the members
// Bramero.Messenger.Lib calls. The POP3 dialogue is handed on to MailKit's Pop3Client; message
// numbers are 1-based as in OpenPop (MailKit's indexes are 0-based).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Text;
using MailKit.Security;
using OpenPop.Mime;
using OpenPop.Pop3.Exceptions;

namespace OpenPop.Pop3
{
    /// <summary>
    /// A POP3 client. Messages marked with DeleteMessage are removed by the server when the client
    /// is disposed (QUIT).
    /// </summary>
    public class Pop3Client : IDisposable
    {
        readonly MailKit.Net.Pop3.Pop3Client client = new MailKit.Net.Pop3.Pop3Client();

        /// <summary>
        /// Connects to the server; useSsl means TLS from the start of the connection. The timeouts
        /// are in milliseconds; certificateValidator decides on the server certificate.
        /// </summary>
        public void Connect(string hostname, int port, bool useSsl, int receiveTimeout, int sendTimeout, RemoteCertificateValidationCallback certificateValidator)
        {
            client.Timeout = Math.Max(receiveTimeout, sendTimeout);
            client.ServerCertificateValidationCallback = certificateValidator;
            client.Connect(hostname, port, useSsl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.None);
        }

        /// <summary>
        /// Logs in; a refused user name or password throws InvalidLoginException.
        /// </summary>
        public void Authenticate(string username, string password)
        {
            try
            {
                client.Authenticate(username, password);
            }
            catch (AuthenticationException ex)
            {
                throw new InvalidLoginException(ex);
            }
        }

        public int GetMessageCount()
        {
            return client.GetMessageCount();
        }

        /// <summary>
        /// The unique ids of the messages (UIDL), in message-number order.
        /// </summary>
        public List<string> GetMessageUids()
        {
            return new List<string>(client.GetMessageUids());
        }

        public int GetMessageSize(int messageNumber)
        {
            return client.GetMessageSize(messageNumber - 1);
        }

        /// <summary>
        /// Downloads and parses one message. defaultEncoding is the character set assumed for text
        /// that declares none (null: UTF-8).
        /// </summary>
        public Message GetMessage(int messageNumber, Encoding defaultEncoding)
        {
            using (Stream stream = client.GetStream(messageNumber - 1))
            using (MemoryStream raw = new MemoryStream())
            {
                stream.CopyTo(raw);
                return new Message(raw.ToArray(), defaultEncoding);
            }
        }

        /// <summary>
        /// Marks the message for deletion; the server deletes it at QUIT (Dispose).
        /// </summary>
        public void DeleteMessage(int messageNumber)
        {
            client.DeleteMessage(messageNumber - 1);
        }

        /// <summary>
        /// Sends QUIT (which commits the deletions) and closes the connection.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (client.IsConnected)
                    client.Disconnect(true);
            }
            finally
            {
                client.Dispose();
            }
        }
    }
}
