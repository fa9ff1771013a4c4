using System.Collections.Generic;

namespace LibJPK
{
    /// <summary>
    /// Body of the gateway's FinishUpload call: the reference number from InitUploadSigned and the
    /// blob names of the parts that were uploaded.
    /// </summary>
    public class FinishUpload
    {
        public string ReferenceNumber;
        public List<string> AzureBlobNameList = new List<string>();

        public void AddBlobName(string BlobName)
        {
            AzureBlobNameList.Add(BlobName);
        }
    }
}
