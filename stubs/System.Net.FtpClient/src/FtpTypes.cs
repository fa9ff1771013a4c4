// Small replacement for System.Net.FtpClient, written for this suite with only the members
// Bramero.Messenger.Lib calls: the enums, the listing item and the certificate-validation event.
using System.Net.Security;

namespace System.Net.FtpClient
{
    public enum FtpEncryptionMode
    {
        None,
        Implicit,
    }

    [Flags]
    public enum FtpListOption
    {
        Modify = 1,
        Size = 2,
    }

    public enum FtpFileSystemObjectType
    {
        File,
        Directory,
        Link,
    }

    /// <summary>
    /// One entry of a directory listing.
    /// </summary>
    public class FtpListItem
    {
        public FtpFileSystemObjectType Type { get; private set; }
        public string Name { get; private set; }
        public string FullName { get; private set; }
        public DateTime Modified { get; private set; }
        public long Size { get; private set; }

        internal FtpListItem(FluentFTP.FtpListItem item)
        {
            switch (item.Type)
            {
                case FluentFTP.FtpObjectType.Directory: Type = FtpFileSystemObjectType.Directory; break;
                case FluentFTP.FtpObjectType.File: Type = FtpFileSystemObjectType.File; break;
                default: Type = FtpFileSystemObjectType.Link; break;
            }
            Name = item.Name;
            FullName = item.FullName;
            Modified = item.Modified;
            Size = item.Size;
        }
    }

    public delegate void FtpSslValidation(FtpClient control, FtpSslValidationEventArgs e);

    public class FtpSslValidationEventArgs : EventArgs
    {
        public SslPolicyErrors PolicyErrors { get; set; }
        public bool Accept { get; set; }
    }
}
