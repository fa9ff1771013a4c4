using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using LibJPK.LibJPK_RequestInit;

namespace LibJPK
{
    /// <summary>
    /// The gateway's InitUpload request: one random AES-256 key per request, sent wrapped with the
    /// gateway's public RSA certificate (the PEM), and the documents encrypted with that key.
    /// </summary>
    public class RequestInit
    {
        public const string NS = "http://e-dokumenty.mf.gov.pl";

        public string _Version;
        /// <summary>The AES-256 key itself (also kept in AESDate.Key); handed to every Document.</summary>
        public byte[] _EncryptionKeyValue;
        /// <summary>The key encrypted with RSA/ECB/PKCS#1 for the gateway, Base64.</summary>
        public string _EncryptionKey;
        public List<Document> _DocumentList = new List<Document>();

        public RequestInit(string VersionID, byte[] CertPem)
        {
            _Version = VersionID;

            using (Aes oAes = Aes.Create())
            {
                oAes.KeySize = 256;
                oAes.GenerateKey();
                AESDate.Key = oAes.Key;
            }
            _EncryptionKeyValue = AESDate.Key;

            X509Certificate2 oCert = new X509Certificate2(CertPem);
            using (RSA oRsa = oCert.GetRSAPublicKey())
                _EncryptionKey = Convert.ToBase64String(oRsa.Encrypt(_EncryptionKeyValue, RSAEncryptionPadding.Pkcs1));
        }

        /// <summary>The InitUpload XML of this request.</summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings oSettings = new XmlWriterSettings { OmitXmlDeclaration = true, Indent = true };
            using (XmlWriter w = XmlWriter.Create(sb, oSettings))
            {
                w.WriteStartElement("InitUpload", NS);
                w.WriteElementString("DocumentType", NS, "JPK");
                w.WriteElementString("Version", NS, _Version);
                w.WriteStartElement("EncryptionKey", NS);
                w.WriteAttributeString("algorithm", "RSA");
                w.WriteAttributeString("mode", "ECB");
                w.WriteAttributeString("padding", "PKCS#1");
                w.WriteAttributeString("encoding", "Base64");
                w.WriteString(_EncryptionKey);
                w.WriteEndElement();
                w.WriteStartElement("DocumentList", NS);
                foreach (Document d in _DocumentList)
                    d.WriteXml(w);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + Environment.NewLine + sb.ToString();
        }
    }
}
