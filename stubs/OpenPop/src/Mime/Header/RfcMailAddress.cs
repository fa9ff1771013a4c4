// Small replacement for OpenPop.NET's RfcMailAddress, written for this suite with only the members
// Bramero.Messenger.Lib calls.
using MimeKit;

namespace OpenPop.Mime.Header
{
    /// <summary>
    /// One address of an address header.
    /// </summary>
    public class RfcMailAddress
    {
        /// <summary>
        /// The bare address (user@domain).
        /// </summary>
        public string Address { get; private set; }

        readonly string displayName;

        internal RfcMailAddress(MailboxAddress mailbox)
        {
            Address = mailbox.Address;
            displayName = mailbox.Name ?? "";
        }

        /// <summary>
        /// "Display Name" &lt;user@domain&gt;, or the bare address when there is no display name.
        /// </summary>
        public override string ToString()
        {
            return displayName.Length == 0 ? Address : string.Format("\"{0}\" <{1}>", displayName, Address);
        }
    }
}
