// Small replacement for System.Net.FtpClient, written for this suite with only the members
// Bramero.Messenger.Lib calls. The FTP/FTPS work is handed on to the served FluentFTP package.
using System.IO;

namespace System.Net.FtpClient
{
    /// <summary>
    /// An FTP client: connection settings, directory and file operations, and data streams.
    /// </summary>
    public class FtpClient : IDisposable
    {
        readonly FluentFTP.FtpClient client = new FluentFTP.FtpClient();

        /// <summary>
        /// Raised during the TLS handshake; the handler decides with e.Accept whether the server
        /// certificate is accepted.
        /// </summary>
        public event FtpSslValidation ValidateCertificate;

        public FtpClient()
        {
            client.ValidateCertificate += (control, e) =>
            {
                FtpSslValidationEventArgs args = new FtpSslValidationEventArgs { PolicyErrors = e.PolicyErrors, Accept = e.Accept };
                if (ValidateCertificate != null)
                    ValidateCertificate(this, args);
                e.Accept = args.Accept;
            };
        }

        public string Host
        {
            get { return client.Host; }
            set { client.Host = value; }
        }

        public NetworkCredential Credentials
        {
            get { return client.Credentials; }
            set { client.Credentials = value; }
        }

        /// <summary>
        /// None: plain FTP (port 21); Implicit: TLS from the start of the connection (port 990).
        /// </summary>
        public FtpEncryptionMode EncryptionMode
        {
            get { return client.Config.EncryptionMode == FluentFTP.FtpEncryptionMode.Implicit ? FtpEncryptionMode.Implicit : FtpEncryptionMode.None; }
            set { client.Config.EncryptionMode = value == FtpEncryptionMode.Implicit ? FluentFTP.FtpEncryptionMode.Implicit : FluentFTP.FtpEncryptionMode.None; }
        }

        /// <summary>
        /// Whether the data connections are encrypted too when the control connection is.
        /// </summary>
        public bool DataConnectionEncryption
        {
            get { return client.Config.DataConnectionEncryption; }
            set { client.Config.DataConnectionEncryption = value; }
        }

        public bool IsConnected
        {
            get { return client.IsConnected; }
        }

        public void Connect()
        {
            client.Connect();
        }

        public void Disconnect()
        {
            client.Disconnect();
        }

        public bool DirectoryExists(string path)
        {
            return client.DirectoryExists(path);
        }

        public bool FileExists(string path)
        {
            return client.FileExists(path);
        }

        public void SetWorkingDirectory(string path)
        {
            client.SetWorkingDirectory(path);
        }

        public string GetWorkingDirectory()
        {
            return client.GetWorkingDirectory();
        }

        /// <summary>
        /// Creates the directory, with any missing parent directories.
        /// </summary>
        public void CreateDirectory(string path)
        {
            client.CreateDirectory(path, true);
        }

        public void DeleteFile(string path)
        {
            client.DeleteFile(path);
        }

        /// <summary>
        /// A stream that uploads to path (binary); the upload is complete when the stream is closed.
        /// </summary>
        public Stream OpenWrite(string path)
        {
            return new FtpDataStream(client, client.OpenWrite(path));
        }

        /// <summary>
        /// A stream that downloads path (binary).
        /// </summary>
        public Stream OpenRead(string path)
        {
            return new FtpDataStream(client, client.OpenRead(path));
        }

        /// <summary>
        /// The files and directories in path; Modify and Size ask the server for exact dates and
        /// sizes.
        /// </summary>
        public FtpListItem[] GetListing(string path, FtpListOption options)
        {
            FluentFTP.FtpListOption fluentOptions = FluentFTP.FtpListOption.Auto;
            if ((options & FtpListOption.Modify) != 0)
                fluentOptions |= FluentFTP.FtpListOption.Modify;
            if ((options & FtpListOption.Size) != 0)
                fluentOptions |= FluentFTP.FtpListOption.Size;
            FluentFTP.FtpListItem[] items = client.GetListing(path, fluentOptions);
            FtpListItem[] result = new FtpListItem[items.Length];
            for (int i = 0; i < items.Length; i++)
                result[i] = new FtpListItem(items[i]);
            return result;
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }
}
