// Small replacement for PushSharp 4 (PushSharp.Google), written for this suite with only the members
// Bramero.Messenger.Lib calls.
namespace PushSharp.Google
{
    /// <summary>
    /// The sender's credentials and the address notifications are posted to.
    /// </summary>
    public class GcmConfiguration
    {
        internal readonly string SenderID;
        internal readonly string SenderAuthToken;
        internal readonly string ApplicationIdPackageName;

        /// <summary>
        /// senderId goes into the Sender header, senderAuthToken (the server key) into
        /// Authorization; a package name, when given, restricts delivery to that application.
        /// </summary>
        public GcmConfiguration(string senderId, string senderAuthToken, string optionalApplicationIdPackageName)
        {
            SenderID = senderId;
            SenderAuthToken = senderAuthToken;
            ApplicationIdPackageName = optionalApplicationIdPackageName;
        }

        /// <summary>
        /// The legacy FCM/GCM HTTP send endpoint.
        /// </summary>
        public string GcmUrl { get; set; }
    }
}
