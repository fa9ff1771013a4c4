/*
 * Sends queued records from the mails table as authenticated REST calls and writes the outcome
 * back to each record. A host sets Settings, which builds the RestClient; after that, each doSend
 * call reloads the pass key and auth mode for this machine and profile, stores the record in _item
 * and blocks on doSendAsync. doSendAsync first gets a bearer token, either as JSON or
 * form-encoded, then runs a POST or GET chosen by the record's F_Recipient. Status, reports and
 * error counts go back into the record, which is saved with DB_Update. The _item, passKey and
 * AuthAsJson fields are shared by all these methods for the current call.
 */
using Bramero.Messenger.Data;
using Bramero.Messenger.Interface;
using Bramero.Tools.Messaging;
using Bramero.Tools.Settings;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using static RestAPIExe.Shareds;

namespace RestAPIExe
{
    public class Addin : IAMAddin
    {
        // zmienne wspólne
        private dtNL_MailsProfiles pSettings;
        /// <summary>
        /// Starts as an empty collection in the constructor and is replaced by loadConfig when the
        /// embedded interface resource reads successfully.
        /// </summary>
        private ControlCollection pConfig;
        private ConfigSettingsDatabase pGlobalSettings;
        private string pProfileID = "";
        /// <summary>
        /// Holds the record being processed; it is set by doSend before any async method runs, and
        /// those methods read and update it.
        /// </summary>
        private dtNL_Mails _item;
        private RestClient _apiClient;
        /// <summary>
        /// Reloaded on each doSend; when it is non-empty, AuthenticateAsJson encrypts the password
        /// with it as the AES key.
        /// </summary>
        private string passKey = "";
        /// <summary>
        /// Reloaded on each doSend; it picks JSON or form-encoded authentication.
        /// </summary>
        private bool AuthAsJson = true;
        #region IAMAddin Members

        public ControlCollection Configure
        {
            get { return pConfig; }
            set { pConfig = value; }
        }

        public string ProfileID
        {
            get { return pProfileID; }
            set { pProfileID = value; }
        }

        public dtNL_MailsProfiles Settings
        {
            get { return pSettings; }
            // Assigning the profile also rebuilds the REST client, so it must happen before
            // doSend, because every request uses _apiClient.
            set
            {
                pSettings = value;
                InitializeClient();
            }
        }

        public RestClient ApiClient
        {
            get { return _apiClient; }
        }

        private void InitializeClient()
        {
            try
            {
                // The profile's F_SMTPServer is used as the REST base URL; request resources are
                // then relative to it.
                var apiBaseUrl = Settings.F_SMTPServer;
                _apiClient = new RestClient(Settings.F_SMTPServer);
                _apiClient.UserAgent = "e-Bramero.RestAPIExe";
                _apiClient.Timeout = -1;
            }
            catch (Exception ex)
            {
                // When construction fails, the error is only logged and _apiClient keeps its
                // earlier value, which is null on first use.
                this.ToLog(string.Format("[InitializeClient] Błąd \r\n{0}", ex), eMsgType.eException);
            }
        }

        public ConfigSettingsDatabase GlobalSettings
        {
            get { return pGlobalSettings; }
            set { pGlobalSettings = value; }
        }

        #endregion IAMAddin Members

        #region Konstruktor

        public Addin()
        {
            /// zawartość ControlCollection dla VC jest wstrzykiwana w LoadConfig
            pConfig = new ControlCollection(this);
            // Set before the first log call so the START message can report the entry assembly's
            // version.
            Messages.MyAssembly = Assembly.GetEntryAssembly();
            ToLog($"RestAPIexecutor START wersja {Messages.MyAssembly.GetName().Version}", eMsgType.eInformation);
            try
            {
                // If the resource is missing, the null stream makes StreamReader throw, and the
                // catch below keeps the empty collection created above.
                loadConfig("RestAPIExe.Interface.RestAPIExe.txt");
            }
            catch (Exception ex)
            {
                ToLog(string.Format("Błąd ładowania Interface dla VC\r\n{0}", ex), eMsgType.eException);
            }
        }

        #endregion Konstruktor

        #region implementacja interfejsu IAMAddin

        public void doGet(ref dtNL_Mails item)
        {
            throw new NotSupportedException();
        }

        public void doSend(ref dtNL_Mails item)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            // Settings are read from the section "<machine name>.<ProfileID>", with the current
            // field value as the default, so the last loaded value carries over when a key is
            // absent.
            passKey = Shareds.getSetting($"{Environment.MachineName}.{this.ProfileID}", "PassKey", passKey).ToString(); ;
            // The cast expects the stored setting to be a boolean.
            AuthAsJson = (bool)Shareds.getSetting($"{Environment.MachineName}.{this.ProfileID}", "AuthenticateAsJson", AuthAsJson);
            _item = item;
            // Wait blocks the caller until the whole authenticate-and-call sequence has finished,
            // so the record is saved before doSend returns.
            doSendAsync().Wait();
            sw.Stop();
            // Elapsed time is logged in seconds with two decimals, e.g. 1234 ms gives 1.23s.
            Shareds.ToLog($"[doSend] MailID = '{_item.F_MailID}' zrobione w {sw.ElapsedMilliseconds / (decimal)1000:F}s", eMsgType.eDebugTime);
        }

        public void doStatus(ref dtNL_Mails item)
        {
            throw new NotSupportedException();
        }
        #endregion implementacja interfejsu IAMAddin

        #region Metody

        public async Task doSendAsync()
        {
            try
            {
                var token = await this.Authenticate(Settings.F_UserName, Settings.F_Password);
                if (!string.IsNullOrEmpty(token))
                {
                    // F_Recipient carries the HTTP method, compared case-sensitively; any value
                    // other than POST or GET leaves the record unchanged.
                    if (_item.F_Recipient.Equals("POST"))
                    {
                        await doPostAsync(token);
                    }
                    else if (_item.F_Recipient.Equals("GET"))
                    {
                        await doGetAsync(token);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from authentication or the request lands here: its message and the
                // inner message are appended, and the failure is counted. For example, a count
                // going from 2 to 3 marks the record ERROR.
                _item.F_ErrorMessage += ex.Message + "\r\n" ;
                if (ex.InnerException != null)
                    _item.F_ErrorMessage += ex.InnerException.Message + "\r\n";
                _item.F_ErrorCount += 1;
                if (_item.F_ErrorCount >= 3)
                {
                    _item.F_Status = dtNL_Mails.Status.ERROR.ToString();
                }
                _item.DB_Update();
            }
        }
        public async Task doPostAsync(string token)
        {
            // F_Subject is the resource path relative to the base URL, and F_HtmlBody is sent as
            // the JSON body.
            var request = new RestRequest(_item.F_Subject, Method.POST);
            request.AddParameter("application/json", _item.F_HtmlBody, ParameterType.RequestBody);
            request.AddHeader("Authorization", "Bearer " + token);
            ToLog($"[doPostAsync]  MailID = '{_item.F_MailID}' execute [{request}]", eMsgType.eDebug);

            var response = await _apiClient.ExecuteAsync(request);
            string messageRecieved = "";
            if (response.IsSuccessful)
            {
                // StatusCode.GetHashCode() yields the enum's numeric value, so an OK reply is
                // logged as "200 OK".
                ToLog($"[doPostAsync] MailID = '{_item.F_MailID}' response [{response.StatusCode.GetHashCode()} {response.StatusCode}] {response.ResponseStatus}", eMsgType.eDebug);
                messageRecieved = response.Content;
                // On success the report is appended to, so earlier attempts stay in
                // F_DeliveryReport.
                _item.F_DeliveryReport = (_item.F_DeliveryReport + $"{response.ResponseStatus} ({response.StatusCode})\r\n");
                _item.F_Status = dtNL_Mails.Status.SEND.ToString();
                if (messageRecieved != null)
                    _item.F_DeliveryReport += messageRecieved;
            }
            else
            {
                ToLog($"[doPostAsync] MailID = '{_item.F_MailID}' response [{response.StatusCode.GetHashCode()} {response.StatusCode}] {response.Content}", eMsgType.eWarning);
                _item.F_DeliveryReport += $"{response.Content} ({response.StatusCode})\r\n";
                // A non-success reply appends only the status code to the error text and counts
                // the failure toward the ERROR limit of 3.
                _item.F_ErrorMessage += response.StatusCode + "\r\n";
                _item.F_ErrorCount += 1;
                if (_item.F_ErrorCount >= 3)
                {
                    _item.F_Status = dtNL_Mails.Status.ERROR.ToString();
                }
            }
            // Set on both success and failure, in the form "<number> <name>", e.g. "404 NotFound".
            _item.F_SendReport = response.StatusCode.GetHashCode() + " " + response.StatusCode;
            _item.DB_Update();
        }

        public async Task doGetAsync( string token)
        {
            var request = new RestRequest(_item.F_Subject, Method.GET);

            // The GET request carries an empty text/plain body.
            request.AddParameter("text/plain", "", ParameterType.RequestBody);
            request.AddHeader("Authorization", "Bearer " + token);
            ToLog($"[doGetAsync]  MailID = '{_item.F_MailID}' execute [{request}]", eMsgType.eDebug);

            var response = await _apiClient.ExecuteAsync(request);
            if (response.IsSuccessful)
            {
                ToLog($"[doGetAsync]  MailID = '{_item.F_MailID}' response [{response.StatusCode.GetHashCode()} {response.StatusCode}] {response.ResponseStatus}", eMsgType.eDebug);
                string messageRecieved = response.Content;
                // Unlike the POST path, the report here is overwritten with the response status
                // instead of appended.
                _item.F_DeliveryReport = (response.ResponseStatus.ToString());
                _item.F_Status = dtNL_Mails.Status.SEND.ToString();
                _item.F_SendDate = DateTime.Now;
                if (messageRecieved != null)
                {
                    // Any non-null content moves the record past SEND to RECEIVED, and the reply
                    // is stored in F_HtmlBody, replacing the request text.
                    _item.F_Status = dtNL_Mails.Status.RECEIVED.ToString();
                    _item.F_UPDUSER = $"VC.{ProfileID}";
                    _item.F_UPDDATE = DateTime.Now;
                    _item.F_HtmlBody = messageRecieved;
                }
            }
            else
            {
                ToLog($"[doGetAsync]  MailID = '{_item.F_MailID}' response [{response.StatusCode.GetHashCode()} {response.StatusCode}] {response.Content}", eMsgType.eWarning);
                // This path records RestSharp's ErrorMessage, where the POST path records the
                // status code.
                _item.F_ErrorMessage += response.ErrorMessage + "\r\n";
                _item.F_ErrorCount += 1;
                if (_item.F_ErrorCount >= 3)
                {
                    _item.F_Status = dtNL_Mails.Status.ERROR.ToString();
                }
            }
            _item.F_SendReport = response.StatusCode.GetHashCode() + " " + response.StatusCode;
            _item.DB_Update();
        }

        public async Task<string> Authenticate(string userName, string password)
        {
            string sToken = "";
            // AuthAsJson was loaded by doSend just before this call.
            if (AuthAsJson)
            {
                sToken = await this.AuthenticateAsJson(userName, password);
            }
            else
            {
                sToken = await this.AuthenticateUrlEncoded(userName, password);
            }
            return sToken;
        }

        public async Task<string> AuthenticateAsJson(string userName, string password)
        {
            var _password = password;
            var token = "";
            // With an empty pass key the password is sent as given; otherwise it is AES-encrypted
            // and Base64-encoded.
            if (passKey.Length>0)
            {
                _password = EncryptPass(password);
            }
            // The profile can rename the JSON keys: F_UserNameSMTP and F_PasswordSMTP replace
            // "username" and "password" when they are set.
            var requestPayload = new Dictionary<string, string>()
                {
                    {(string.IsNullOrEmpty(Settings.F_UserNameSMTP) ? "username" : Settings.F_UserNameSMTP),userName},
                    {(string.IsNullOrEmpty(Settings.F_PasswordSMTP) ? "password" : Settings.F_PasswordSMTP),_password}
                };
            string auth_body = JsonConvert.SerializeObject(requestPayload, Formatting.Indented);
            try
            {
                // F_FromEmail is used as the authentication resource path.
                var request = new RestRequest(Settings.F_FromEmail, Method.POST);
                request.AddHeader("Content-Type", "application/json");
                request.AddParameter("application/json", auth_body, ParameterType.RequestBody);
                var response = await _apiClient.ExecuteAsync(request);
                if (response.IsSuccessful)
                {
                    var obj = JsonConvert.DeserializeObject<Dictionary<string, string>>(response.Content);
                    // The token is read from the key "token" unless F_DisplayName names another
                    // key.
                    var rtoken = (string.IsNullOrEmpty(Settings.F_DisplayName) ? "token" : Settings.F_DisplayName);
                    if (obj != null && obj.ContainsKey(rtoken))
                    {
                        token = obj[rtoken];
                    }
                    else
                    {
                        ToLog($"[AuthenticateAsJson] response [{ response.ErrorMessage}] {response.Content}", eMsgType.eWarning);
                        // When the token key is missing, the error text is overwritten rather than
                        // appended, the failure is counted, and the record is saved here because
                        // the empty token makes doSendAsync do nothing more.
                        _item.F_ErrorMessage = response.ErrorMessage +",  "+response.Content;
                        _item.F_ErrorCount += 1;
                        if (_item.F_ErrorCount >= 3)
                        {
                            _item.F_Status = dtNL_Mails.Status.ERROR.ToString();
                        }
                        _item.DB_Update();
                    }
                }
                else
                {
                    // A non-success reply is only logged; the empty token returned makes
                    // doSendAsync skip the request, and the record is not updated.
                    ToLog($"[AuthenticateAsJson] response [{response.StatusCode}] {response.ErrorMessage}", eMsgType.eWarning);
                }
            }
            catch (Exception ex)
            {
                ToLog($"[AuthenticateAsJson] Błąd \r\n{ex}", eMsgType.eException);
            }
            // An empty string means authentication failed, whether the cause was a missing key, a
            // failed reply or an exception.
            return token;
        }
        public async Task<string> AuthenticateUrlEncoded(string userName, string password)
        {
            var request = new RestRequest(Settings.F_FromEmail, Method.POST);
            request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
            request.AddParameter("grant_type", "password");
            // Credentials come straight from Settings instead of the parameters, and the password
            // is not encrypted even when passKey is set.
            request.AddParameter("username", Settings.F_UserName);
            request.AddParameter("password", Settings.F_Password);
            var response = await _apiClient.ExecuteAsync(request);
            if (response.IsSuccessful)
            {
                var obj = JsonConvert.DeserializeObject<Dictionary<string, string>>(response.Content);
                // The default key is "Access_Token". A missing key makes the indexer throw
                // KeyNotFoundException, which doSendAsync catches and counts as a failure.
                return obj[(string.IsNullOrEmpty(Settings.F_DisplayName) ? "Access_Token" : Settings.F_DisplayName)];
            }
            else
            {
                // Throwing instead of returning an empty token sends the failure into
                // doSendAsync's catch, so it is counted and the record is saved.
                throw new Exception(response.ErrorMessage);
            }
        }

        #endregion Metody

        #region funkcje

        private void ToLog(string vText, eMsgType MsgType)
        {
            // Every message is prefixed with the profile ID to tell profiles apart in a shared
            // log.
            Shareds.ToLog($"[{ProfileID}] {vText}", MsgType);
        }

        private void loadConfig(string resFile)
        {
            if ((resFile != null) && (resFile.Length > 0))
            {
                // resFile must be the full manifest resource name inside this assembly.
                using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resFile))
                {
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        pConfig = new ControlCollection(sr);
                    }
                }
            }
        }

        private Aes CreateCipher()
        {
            Aes cipher = Aes.Create();
            cipher.Mode = CipherMode.ECB;
            // The key is the ASCII bytes of passKey, so it must be 16, 24 or 32 characters long;
            // any other length makes AES throw when the key is set. ECB mode needs no IV.
            cipher.Key = Encoding.ASCII.GetBytes(passKey);
            return cipher;
        }
        public string EncryptPass(string pass)
        {
            ICryptoTransform cT = CreateCipher().CreateEncryptor();
            byte[] bytes = Encoding.UTF8.GetBytes(pass);
            // With the default PKCS7 padding a 5-byte password fills one 16-byte block, which
            // gives a 24-character Base64 string.
            return Convert.ToBase64String(cT.TransformFinalBlock(bytes, 0, bytes.Length));
        }
        #endregion funkcje

    }
}
