// Proxy usługi SOAP VisionData w postaci odwołania sieciowego (web reference) wygenerowanego przez wsdl.exe:
// jedna operacja exec(command, data) i nagłówek SOAP UserCredentials z danymi logowania.
// Przestrzeń nazw usługi: http://tempuri.org/ (ta sama w proxy, nagłówku i w zastępniku usługi).
namespace Bramero.Messenger.Lib.VisionData
{
    using System.Data;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [WebServiceBinding(Name = "VisionDataSoap", Namespace = "http://tempuri.org/")]
    public partial class VisionData : SoapHttpClientProtocol
    {
        private UserCredentials userCredentialsValueField;

        public UserCredentials UserCredentialsValue
        {
            get { return this.userCredentialsValueField; }
            set { this.userCredentialsValueField = value; }
        }

        [SoapHeader("UserCredentialsValue")]
        [SoapDocumentMethod("http://tempuri.org/exec", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet exec(string command, DataSet data)
        {
            object[] results = this.Invoke("exec", new object[] { command, data });
            return ((DataSet)(results[0]));
        }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    [XmlRoot(Namespace = "http://tempuri.org/", IsNullable = false)]
    public partial class UserCredentials : SoapHeader
    {
        private string userNameField;

        private string passwordField;

        public string userName
        {
            get { return this.userNameField; }
            set { this.userNameField = value; }
        }

        public string password
        {
            get { return this.passwordField; }
            set { this.passwordField = value; }
        }
    }
}
