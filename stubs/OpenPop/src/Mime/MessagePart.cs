// Small replacement for OpenPop.NET's MessagePart, written for this suite with only the members
// Bramero.Messenger.Lib calls, built from a MimeKit entity.
using System.IO;
using System.Text;
using MimeKit;

namespace OpenPop.Mime
{
    /// <summary>
    /// One part of a message, with its content decoded from the transfer encoding.
    /// </summary>
    public class MessagePart
    {
        /// <summary>
        /// The decoded content.
        /// </summary>
        public byte[] Body { get; private set; }

        /// <summary>
        /// The character set of the content (the message's default when the part declares none).
        /// </summary>
        public Encoding BodyEncoding { get; private set; }

        /// <summary>
        /// The file name from Content-Disposition or Content-Type, or "(no name)".
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// The Content-ID without angle brackets, or null.
        /// </summary>
        public string ContentId { get; private set; }

        public System.Net.Mime.ContentType ContentType { get; private set; }

        internal MessagePart(MimeEntity entity, Encoding defaultEncoding)
        {
            using (MemoryStream content = new MemoryStream())
            {
                if (entity is MimePart part)
                {
                    if (part.Content != null)
                        part.Content.DecodeTo(content);
                }
                else if (entity is MimeKit.MessagePart attached)
                    attached.Message.WriteTo(content);
                Body = content.ToArray();
            }
            BodyEncoding = entity.ContentType.CharsetEncoding ?? defaultEncoding;
            FileName = (entity.ContentDisposition != null ? entity.ContentDisposition.FileName : null) ?? entity.ContentType.Name ?? "(no name)";
            ContentId = entity.ContentId;
            ContentType = new System.Net.Mime.ContentType(entity.ContentType.MimeType);
        }
    }
}
