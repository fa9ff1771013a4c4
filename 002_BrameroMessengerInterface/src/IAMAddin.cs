using System;
using System.Linq;
using Bramero.Tools.Settings;
using Bramero.Messenger.Data;
 
namespace Bramero.Messenger.Interface
{
    /// <summary>
    /// Contract each dispatch plug-in implements to send, fetch and check messages.
    /// </summary>
    public interface IAMAddin
    {

        /// <summary>
        /// Holds the plug-in's saved form layout.
        /// </summary>
        ControlCollection Configure { get; set; }

        String ProfileID { get; set; }

        dtNL_MailsProfiles Settings { get; set; }
        ConfigSettingsDatabase GlobalSettings { get; set; }

        /// <summary>
        /// Retrieve pending messages from service-end
        /// This is the 'PULL'-version of processing
        /// </summary>
        /// <param name="item"></param>
        void doGet(ref dtNL_Mails item);

        /// <summary>
        /// sends message to service-end
        /// </summary>
        /// <param name="item"></param>
        void doSend(ref dtNL_Mails item);

        /// <summary>
        /// Retrieve outcome status data from service-end
        /// </summary>
        /// <param name="item"></param>
        void doStatus(ref dtNL_Mails item);




    }

}
