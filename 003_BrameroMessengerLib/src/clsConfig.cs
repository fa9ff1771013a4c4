using Bramero.Tools.Settings;

namespace Bramero.Messenger.Lib
{
  /// <summary>
  /// Szablon do zapisywania ustawień dla danej wersji osobno
  /// </summary>
  public class clsConfig : ConfigSettingsDatabase
  {

    /// <summary>
    /// Public fields hold the stored settings values; the defaults apply when a value is not
    /// stored.
    /// </summary>
    public int SMSEnabled;
    //only if SMSEnabled = 1
    public string SMSComPort = "COM1";
    public string SMSComSpeed = "9600";
    public int SMSDeliveryReport = 1; //confirmation of status
    public int SMSAutoDeleteMessage = 1;


    public int Debug = 1;
    public string ServiceName = "Bramero.Messenger";


    /// <summary>
    /// The two base arguments select where these settings are stored.
    /// </summary>
    public clsConfig() : base("Settings", "cfm")
    {

    }


  }


}
