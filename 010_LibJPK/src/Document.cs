/*
 * Builds one document's upload data and its entry in the InitUpload XML. The constructor does all
 * the work in one pass: it hashes the raw content, zips it in memory, encrypts the zip part by
 * part with one fresh IV, and writes each part to disk and to the database. It also records each
 * part's name, length and MD5. WriteXml must be called after construction, since it only reads the
 * fields and signature list that the constructor filled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Xml;
using Bramero.Base.Data;
using LibJPK.LibJPK_RequestInit;

namespace LibJPK
{
    /// <summary>
    /// One JPK file of an InitUpload request: the file is zipped, the zip is cut into parts of at
    /// most 60 MB, and each part is encrypted with AES-256-CBC (PKCS#7) under the request's key and
    /// this document's IV. Each part is written under the upload path and stored in SYFiles with a
    /// JPK_TaskItemFile row (LP = part number), where the send step finds it by name.
    /// </summary>
    public class Document
    {
        public const int MaxPartSize = 60 * 1024 * 1024;

        public string _FileName;
        public string _FormCode;
        public string _SystemCode;
        public string _SchemaVersion;
        /// <summary>
        /// Length of the raw content before zipping, not of the zip or of the encrypted parts.
        /// </summary>
        public long _ContentLength;
        public string _HashValue;
        public byte[] _IV;
        public List<string[]> _FileSignatureList = new List<string[]>();   // { FileName, ContentLength, MD5 }

        public Document(byte[] Content, string FileName, string FormCode, string SystemCode, string SchemaVersion, byte[] EncryptionKey, string UploadPath, dtJPK_TaskItem TaskItem)
        {
            _FileName = FileName;
            _FormCode = FormCode;
            _SystemCode = SystemCode;
            _SchemaVersion = SchemaVersion;
            // Both the length and the SHA-256 hash cover the unzipped bytes, so they describe the
            // original file and not any part.
            _ContentLength = Content.Length;
            using (SHA256 oSha = SHA256.Create())
                _HashValue = Convert.ToBase64String(oSha.ComputeHash(Content));

            byte[] zip;
            using (MemoryStream ms = new MemoryStream())
            {
                // leaveOpen is true so that disposing the archive, which writes its central
                // directory, leaves the stream readable for ToArray below.
                using (ZipArchive oZip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                using (Stream s = oZip.CreateEntry(FileName, CompressionLevel.Optimal).Open())
                    s.Write(Content, 0, Content.Length);
                // Read only after the archive is disposed; reading inside the inner using would
                // give an incomplete zip.
                zip = ms.ToArray();
            }

            using (Aes oAes = Aes.Create())
            {
                // One IV is made per document and shared by all its parts; each part is encrypted
                // separately with it.
                oAes.GenerateIV();
                // The IV is stored in AESDate.IV and then read back into _IV, so that field holds
                // this document's IV once construction ends.
                AESDate.IV = oAes.IV;
            }
            _IV = AESDate.IV;

            Directory.CreateDirectory(UploadPath);
            // The long cast keeps the bound check from overflowing. A 130 MB zip gives parts 1 and
            // 2 of 60 MB and part 3 of 10 MB; at lp = 4, 180 MB is not below 130 MB, so the loop
            // stops. A zip always has header bytes, so there is at least one part.
            for (int lp = 1; (lp - 1) * (long)MaxPartSize < zip.Length; lp++)
            {
                int offset = (lp - 1) * MaxPartSize;
                // PKCS#7 always adds 1 to 16 bytes, so a full 62914560-byte part encrypts to
                // 62914576 bytes.
                byte[] part = Encrypt(zip, offset, Math.Min(MaxPartSize, zip.Length - offset), EncryptionKey, _IV);
                // Part 3 of "a.xml" is named "a.xml.zip.003.aes".
                string sPartName = FileName + ".zip." + lp.ToString("000") + ".aes";
                File.WriteAllBytes(UploadPath + @"\" + sPartName, part);

                dtSYFiles F = new dtSYFiles();
                // This upper-case GUID is the SYFiles key that the JPK_TaskItemFile row below
                // refers to.
                F.F_FileID2 = Guid.NewGuid().ToString().ToUpper();
                F.F_FileName = sPartName;
                F.F_img = part;
                F.F_FileSize = part.Length;
                F.F_FileContentType = "application/octet-stream";
                F.F_TableName = "JPK_TaskItemFile";
                F.F_Alt = " ";
                F.F_ID = " ";
                F.DB_Update2();

                // The row links the part number lp and the stored file to this task item.
                dtJPK_TaskItemFile.DB_Update(null, TaskItem.F_TaskID, TaskItem.F_TaskItemID, lp, F.F_FileID2, DateTime.Now, null);

                using (MD5 oMd5 = MD5.Create())
                    _FileSignatureList.Add(new string[] { sPartName, part.Length.ToString(), Convert.ToBase64String(oMd5.ComputeHash(part)) });
            }
        }

        /// <summary>
        /// A new Aes instance is made for each part, so no cipher state carries over between parts.
        /// </summary>
        static byte[] Encrypt(byte[] Data, int Offset, int Count, byte[] Key, byte[] IV)
        {
            using (Aes oAes = Aes.Create())
            {
                oAes.KeySize = 256;
                oAes.Mode = CipherMode.CBC;
                oAes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform t = oAes.CreateEncryptor(Key, IV))
                    return t.TransformFinalBlock(Data, Offset, Count);
            }
        }

        /// <summary>Writes this document's element of the InitUpload DocumentList.</summary>
        public void WriteXml(XmlWriter w)
        {
            string NS = RequestInit.NS;
            w.WriteStartElement("Document", NS);
            w.WriteStartElement("FormCode", NS);
            w.WriteAttributeString("systemCode", _SystemCode);
            w.WriteAttributeString("schemaVersion", _SchemaVersion);
            w.WriteString(_FormCode);
            w.WriteEndElement();
            w.WriteElementString("FileName", NS, _FileName);
            w.WriteElementString("ContentLength", NS, _ContentLength.ToString());
            WriteHash(w, "SHA-256", _HashValue);
            w.WriteStartElement("FileSignatureList", NS);
            // filesNumber matches the count of FileSignature elements written below.
            w.WriteAttributeString("filesNumber", _FileSignatureList.Count.ToString());
            w.WriteStartElement("Packaging", NS);
            w.WriteStartElement("SplitZip", NS);
            w.WriteAttributeString("type", "split");
            w.WriteAttributeString("mode", "zip");
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteStartElement("Encryption", NS);
            w.WriteStartElement("AES", NS);
            w.WriteAttributeString("size", "256");
            w.WriteAttributeString("block", "16");
            w.WriteAttributeString("mode", "CBC");
            w.WriteAttributeString("padding", "PKCS#7");
            w.WriteStartElement("IV", NS);
            w.WriteAttributeString("bytes", "16");
            w.WriteAttributeString("encoding", "Base64");
            w.WriteString(Convert.ToBase64String(_IV));
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteEndElement();
            for (int i = 0; i < _FileSignatureList.Count; i++)
            {
                w.WriteStartElement("FileSignature", NS);
                // The ordinal is i + 1, so it matches the part number lp used in the part's file
                // name.
                w.WriteElementString("OrdinalNumber", NS, (i + 1).ToString());
                w.WriteElementString("FileName", NS, _FileSignatureList[i][0]);
                w.WriteElementString("ContentLength", NS, _FileSignatureList[i][1]);
                WriteHash(w, "MD5", _FileSignatureList[i][2]);
                w.WriteEndElement();
            }
            w.WriteEndElement();
            w.WriteEndElement();
        }

        /// <summary>
        /// Writes a HashValue element holding a Base64 value, used for both the document's SHA-256
        /// hash and each part's MD5.
        /// </summary>
        static void WriteHash(XmlWriter w, string Algorithm, string Value)
        {
            w.WriteStartElement("HashValue", RequestInit.NS);
            w.WriteAttributeString("algorithm", Algorithm);
            w.WriteAttributeString("encoding", "Base64");
            w.WriteString(Value);
            w.WriteEndElement();
        }
    }
}
