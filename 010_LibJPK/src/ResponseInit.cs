using System.Collections.Generic;

namespace LibJPK
{
    /// <summary>
    /// Answer 200 of InitUploadSigned: the reference number of the upload and, per part, where and
    /// how to upload it.
    /// </summary>
    public class ResponseInitOK
    {
        public string ReferenceNumber;
        public List<ResponseInitOK_RequestToUploadFile> RequestToUploadFileList;
    }

    public class ResponseInitOK_RequestToUploadFile
    {
        public string BlobName;
        public string FileName;
        public string Url;
        public List<ResponseInitOK_RequestToUploadFile_Header> HeaderList;
    }

    public class ResponseInitOK_RequestToUploadFile_Header
    {
        public string Key;
        public string Value;
    }

    /// <summary>Answer 400 of the gateway.</summary>
    public class ResponseInitBadRequest
    {
        public string Message;
    }

    /// <summary>Answer 500 of the gateway.</summary>
    public class ResponseInitInernalServerError
    {
        public string Message;
    }
}
