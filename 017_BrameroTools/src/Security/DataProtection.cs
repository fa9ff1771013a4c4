namespace Bramero.Tools.Security
{
    public static partial class DataProtection
    {
        /// <summary>
        /// The plain text of a stored protected value. Nothing in the suite protects a value (there is no
        /// ProtectData caller, and dtNL_MailsProfiles.UncodePassword returns the stored password as loaded),
        /// so stored values are plain text and come back unchanged.
        /// </summary>
        public static string UnprotectData(string data)
        {
            return data;
        }
    }
}
