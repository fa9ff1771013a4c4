// Small replacement for System.Net.FtpClient, written for this suite with only the members
// Bramero.Messenger.Lib calls. The FTP/FTPS work is handed on to the served FluentFTP package.
using System.IO;

namespace System.Net.FtpClient
{
    /// <summary>
    /// A data connection opened by OpenRead/OpenWrite. Closing it closes the data connection and
    /// reads the server's transfer-complete reply, as System.Net.FtpClient's streams do.
    /// </summary>
    class FtpDataStream : Stream
    {
        readonly FluentFTP.FtpClient client;
        readonly Stream inner;
        bool closed;

        internal FtpDataStream(FluentFTP.FtpClient client, Stream inner)
        {
            this.client = client;
            this.inner = inner;
        }

        public override bool CanRead { get { return inner.CanRead; } }
        public override bool CanSeek { get { return inner.CanSeek; } }
        public override bool CanWrite { get { return inner.CanWrite; } }
        public override long Length { get { return inner.Length; } }

        public override long Position
        {
            get { return inner.Position; }
            set { inner.Position = value; }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return inner.Read(buffer, offset, count);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            inner.Write(buffer, offset, count);
        }

        public override void Flush()
        {
            inner.Flush();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return inner.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            inner.SetLength(value);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !closed)
            {
                closed = true;
                inner.Dispose();
                FluentFTP.FtpReply reply = client.GetReply();
                if (!reply.Success)
                    throw new IOException(reply.Code + " " + reply.Message);
            }
            base.Dispose(disposing);
        }
    }
}
