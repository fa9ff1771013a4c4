// Small replacement for PushSharp 4 (PushSharp.Google), written for this suite with only the members
// Bramero.Messenger.Lib calls.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace PushSharp.Google
{
    public enum GcmNotificationPriority
    {
        Normal = 5,
        High = 10,
    }

    /// <summary>
    /// One push message, for one token (To) or several (RegistrationIds).
    /// </summary>
    public class GcmNotification
    {
        public string To { get; set; }
        public List<string> RegistrationIds { get; set; }
        public JObject Data { get; set; }
        public JObject Notification { get; set; }
        public GcmNotificationPriority? Priority { get; set; }

        /// <summary>
        /// Seconds the server keeps the message for an offline device.
        /// </summary>
        public int? TimeToLive { get; set; }

        /// <summary>
        /// Caller's own value, handed back in the broker's events.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// The request body in the legacy FCM HTTP format.
        /// </summary>
        internal string GetJson(GcmConfiguration configuration)
        {
            JObject json = new JObject();
            if (To != null)
                json["to"] = To;
            if (RegistrationIds != null && RegistrationIds.Count > 0)
                json["registration_ids"] = new JArray(RegistrationIds);
            if (Data != null)
                json["data"] = Data;
            if (Notification != null)
                json["notification"] = Notification;
            if (Priority.HasValue)
                json["priority"] = Priority.Value == GcmNotificationPriority.High ? "high" : "normal";
            if (TimeToLive.HasValue)
                json["time_to_live"] = TimeToLive.Value;
            if (!string.IsNullOrEmpty(configuration.ApplicationIdPackageName))
                json["restricted_package_name"] = configuration.ApplicationIdPackageName;
            return json.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
