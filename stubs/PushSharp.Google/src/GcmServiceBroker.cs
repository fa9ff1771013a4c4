// Small replacement for PushSharp 4 (PushSharp.Google), written for this suite with only the members
// Bramero.Messenger.Lib calls: a broker that posts queued notifications to GcmUrl on a worker thread
// and reports each one through OnNotificationSucceeded / OnNotificationFailed.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using PushSharp.Core;

namespace PushSharp.Google
{
    /// <summary>
    /// Sends notifications one at a time on a single background thread. QueueNotification adds them
    /// to a blocking queue, and the thread started by Start takes each one and Send posts its JSON
    /// to GcmUrl. Send then raises the success or failure event, and Stop closes the queue and
    /// waits for the thread to drain it.
    /// </summary>
    public class GcmServiceBroker
    {
        readonly GcmConfiguration configuration;
        readonly BlockingCollection<GcmNotification> queue = new BlockingCollection<GcmNotification>();
        Thread worker;

        public event NotificationSuccessDelegate<GcmNotification> OnNotificationSucceeded;
        public event NotificationFailureDelegate<GcmNotification> OnNotificationFailed;

        public GcmServiceBroker(GcmConfiguration configuration)
        {
            this.configuration = configuration;
        }

        /// <summary>
        /// Starts sending the queued notifications.
        /// </summary>
        public void Start()
        {
            worker = new Thread(() =>
            {
                foreach (GcmNotification notification in queue.GetConsumingEnumerable())
                    Send(notification);
            });
            worker.IsBackground = true;
            worker.Start();
        }

        public void QueueNotification(GcmNotification notification)
        {
            queue.Add(notification);
        }

        /// <summary>
        /// Waits until every queued notification has been sent and reported.
        /// </summary>
        public void Stop()
        {
            queue.CompleteAdding();
            if (worker != null)
                worker.Join();
        }

        void Send(GcmNotification notification)
        {
            string error;
            Exception cause = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(configuration.GcmUrl);
                request.Method = "POST";
                request.ContentType = "application/json";
                request.Headers[HttpRequestHeader.Authorization] = "key=" + configuration.SenderAuthToken;
                if (!string.IsNullOrEmpty(configuration.SenderID))
                    request.Headers["Sender"] = "id=" + configuration.SenderID;
                byte[] body = Encoding.UTF8.GetBytes(notification.GetJson(configuration));
                using (Stream requestStream = request.GetRequestStream())
                    requestStream.Write(body, 0, body.Length);
                string responseText;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    responseText = reader.ReadToEnd();
                // In this stub, errors the server reports reach OnNotificationFailed only as one
                // joined text message. PushSharp instead raises typed exceptions, such as
                // GcmNotificationException or DeviceSubscriptionExpiredException.
                error = GetErrors(notification, JObject.Parse(responseText));
            }
            catch (WebException ex)
            {
                cause = ex;
                error = ex.Message;
                HttpWebResponse response = ex.Response as HttpWebResponse;
                if (response != null)
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                        error = string.Format("HTTP {0} {1} {2}", (int)response.StatusCode, response.StatusDescription, reader.ReadToEnd()).Trim();
                    response.Close();
                }
            }
            catch (Exception ex)
            {
                cause = ex;
                error = ex.Message;
            }

            try
            {
                if (error == null)
                {
                    if (OnNotificationSucceeded != null)
                        OnNotificationSucceeded(notification);
                }
                else if (OnNotificationFailed != null)
                    OnNotificationFailed(notification, cause != null ? new AggregateException(error, cause) : new AggregateException(error));
            }
            catch (Exception ex)
            {
                // A failing callback must not stop the broker's worker thread.
                Trace.TraceError("GcmServiceBroker callback: {0}", ex);
            }
        }

        /// <summary>
        /// The errors reported by the server for the notification's recipients ("token: error"
        /// joined by "; "), or null when every recipient was accepted.
        /// </summary>
        static string GetErrors(GcmNotification notification, JObject response)
        {
            if (response["error"] != null)
                return (string)response["error"];
            if ((int?)response["failure"] == null || (int)response["failure"] == 0)
                return null;
            List<string> recipients = notification.RegistrationIds != null && notification.RegistrationIds.Count > 0
                ? notification.RegistrationIds
                : new List<string> { notification.To };
            List<string> errors = new List<string>();
            JArray results = response["results"] as JArray;
            if (results != null)
            {
                for (int i = 0; i < results.Count; i++)
                {
                    string resultError = (string)results[i]["error"];
                    if (resultError != null)
                        errors.Add(string.Format("{0}: {1}", i < recipients.Count ? recipients[i] : "?", resultError));
                }
            }
            return errors.Count > 0 ? string.Join("; ", errors) : string.Format("failure={0}", response["failure"]);
        }
    }
}
