// Small replacement for OpenPop.NET's Message, written for this suite with only the members
// Bramero.Messenger.Lib calls. Parsing is handed on to MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MimeKit;
using OpenPop.Mime.Header;

namespace OpenPop.Mime
{
    /// <summary>
    /// A downloaded message: its raw bytes, its headers and its parts.
    /// </summary>
    public class Message
    {
        readonly MimeMessage mime;
        readonly Encoding defaultEncoding;

        /// <summary>
        /// The message as received from the server.
        /// </summary>
        public byte[] RawMessage { get; private set; }

        public MessageHeader Headers { get; private set; }

        internal Message(byte[] rawMessageContent, Encoding defaultEncoding)
        {
            RawMessage = rawMessageContent;
            this.defaultEncoding = defaultEncoding ?? Encoding.UTF8;
            ParserOptions options = ParserOptions.Default.Clone();
            options.CharsetEncoding = this.defaultEncoding;
            mime = MimeMessage.Load(options, new MemoryStream(rawMessageContent));
            Headers = new MessageHeader(mime);
        }

        /// <summary>
        /// The first text/html part, or null.
        /// </summary>
        public MessagePart FindFirstHtmlVersion()
        {
            return FindFirst("text/html");
        }

        /// <summary>
        /// The first text/plain part, or null.
        /// </summary>
        public MessagePart FindFirstPlainTextVersion()
        {
            return FindFirst("text/plain");
        }

        /// <summary>
        /// Every leaf part that is not text, plus text parts sent with a non-inline disposition
        /// (inline images of an HTML body are attachments too).
        /// </summary>
        public List<MessagePart> FindAllAttachments()
        {
            List<MessagePart> attachments = new List<MessagePart>();
            foreach (MimeEntity entity in mime.BodyParts)
            {
                bool isText = entity.ContentType.IsMimeType("text", "*");
                bool notInline = entity.ContentDisposition != null && !entity.ContentDisposition.Disposition.Equals(ContentDisposition.Inline, StringComparison.OrdinalIgnoreCase);
                if (!isText || notInline)
                    attachments.Add(new MessagePart(entity, defaultEncoding));
            }
            return attachments;
        }

        MessagePart FindFirst(string mediaType)
        {
            foreach (MimeEntity entity in mime.BodyParts)
            {
                if (entity is MimePart && entity.ContentType.MimeType.Equals(mediaType, StringComparison.OrdinalIgnoreCase))
                    return new MessagePart(entity, defaultEncoding);
            }
            return null;
        }
    }
}
