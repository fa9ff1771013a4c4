/*
 * Drives JPK tasks through three batch stages against the database and a remote gateway: building
 * request files, sending signed requests with their files, and polling for the UPO. doTaskRequests
 * takes ToControl tasks, validates each item's XML against its stored XSD, then builds and stores
 * one request XML per item and moves items and task to ToSignature. doSendRequest takes ToSend
 * tasks and hands each ToSend item to SendJPK, which posts the signed request, PUTs every listed
 * file and calls ConfirmSend. doGetUPO calls GetUPO for items still in SendedNotConfirmed. The
 * stages set F_TaskRunStatus to RUN before working on a task and record progress through
 * Communication.SendLog.
 */
using Bramero.Base.Data;
using Bramero.Base.Service;
using LibJPK.LibJPK_RequestInit;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace LibJPK
{
    /// <summary>
    /// Static helper that writes one log row per call through the JPK_AddTaskLog stored procedure,
    /// opening its own connection each time.
    /// </summary>
    public static class Communication
    {
        /// <summary>
        /// Values travel as SqlCommand parameters, so message text containing quotes is not spliced
        /// into the SQL. There is no catch here, so a database failure reaches the caller,
        /// including callers that log from inside their own catch blocks.
        /// </summary>
        public static void SendLog(string ConnectionString, string TaskID, string TaskItemID, string TaskStatus, string TaskItemStatus, string Kind, string MSG)
        {


            using (System.Data.SqlClient.SqlConnection c = new System.Data.SqlClient.SqlConnection(ConnectionString))
            {
                c.Open();
                // A null item status is sent as an empty string, the same value that task-level
                // callers pass explicitly.
                if (TaskItemStatus == null) TaskItemStatus = "";
                System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand("EXEC JPK_AddTaskLog @TaskID = @TaskID, @TaskItemID = @TaskItemID, @TaskLogKind = @TaskLogKind, @LogMsg = @LogMsg, @TaskStatus = @TaskStatus, @TaskItemStatus = @TaskItemStatus", c);
                Cmd.Parameters.AddWithValue("@TaskID", TaskID);
                Cmd.Parameters.AddWithValue("@TaskItemID", TaskItemID);
                Cmd.Parameters.AddWithValue("@TaskLogKind", Kind);
                Cmd.Parameters.AddWithValue("@LogMsg", MSG);
                Cmd.Parameters.AddWithValue("@TaskStatus", TaskStatus);
                Cmd.Parameters.AddWithValue("@TaskItemStatus", TaskItemStatus);

                Cmd.ExecuteNonQuery();
                c.Close();
            }


        }
    }

    /// <summary>
    /// Holds the connection string and user id; the public do* methods are the batch entry points,
    /// and each processes the tasks in one status.
    /// </summary>
    public class Api
    {
        /// <summary>
        /// SslProtocols form of TLS 1.2; the SecurityProtocolType constant below is the one
        /// assigned to ServicePointManager.
        /// </summary>
        public const SslProtocols _Tls12 = SslProtocols.Tls12;

        public const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;

        private string pUserID = "";

        /// <summary>
        /// Setting this also sets the shared connection string used by the Bramero.Base data classes,
        /// so both always point at the same database.
        /// </summary>
        public string ConnectionString
        {
            get { return pConnectionString; }
            set
            {
                pConnectionString = value;
                Bramero.Base.Configuration.Configure.ConnectionStringMSSQL = value;
            }
        }

        private string pConnectionString = "";

        public string UserID
        {
            get { return pUserID; }
            set { pUserID = value; }
        }

        /// <summary>
        /// Reads the shared connection string back through the property, which writes the same
        /// value to Configure again, and switches the process-wide ServicePointManager to TLS 1.2
        /// for the later HTTPS calls.
        /// </summary>
        public Api()
        {
            ConnectionString = Bramero.Base.Configuration.Configure.ConnectionStringMSSQL;
            ServicePointManager.SecurityProtocol = Tls12;
        }

        /// <summary>
        /// Each task is marked RUN and saved before any work, so its run state is visible in the
        /// database. All items are validated before any request is generated, so one invalid file
        /// stops the task before any request file is stored. Errors are caught per task, and the
        /// loop moves on to the next one.
        /// </summary>
        public void doTaskRequests()
        {
            dtJPK_Task[] oTasks = GetTaskList(dtJPK_Task.TaskStatus.ToControl);


            foreach (dtJPK_Task oTask in oTasks)
            {
                oTask.F_TaskRunStatus = "RUN";
                oTask.DB_Update();

                try
                {
                    //get task items
                    dtJPK_TaskItem[] oTaskItems = GetTaskItems(oTask);
                    //get certs

                    if (string.IsNullOrEmpty(oTask.F_CertPemID))
                    {
                        oTask.F_Status = "ErrorInValidation";
                        oTask.DB_Update();
                        throw new Exception("Bład walidacji plików, brak certyfikatu PEM");
                    }

                    dtSYFiles oCertPEM = dtSYFiles.DB_GetByID2(oTask.F_CertPemID);

                    if (oCertPEM == null)
                    {
                        oTask.F_Status = "ErrorInValidation";
                        oTask.DB_Update();
                        throw new Exception("Bład walidacji plików, brak certyfikatu PEM");
                    }

                    //get temp path
                    string sTempPath = Bramero.Base.Data.dtSYSettings.GetValue("JPK_Path") + @"\" + Guid.NewGuid().ToString().ToUpper();

                    foreach (dtJPK_TaskItem oTaskItem in oTaskItems)
                    {
                        dtSYFiles oFile = dtSYFiles.DB_GetByID2(oTaskItem.F_FileID2);
                        // The XSD is looked up by item type with the fixed version "1-0".
                        dtJPK_XSD oXML_XSD = dtJPK_XSD.DB_GetByID(oTaskItem.F_TaskItemType, "1-0");
                        dtSYFiles oFile_XSD;
                        // A null XSD record makes the F_FileID2 access throw inside this try, so a
                        // missing XSD ends up as ErrorInValidation as well.
                        try { oFile_XSD = dtSYFiles.DB_GetByID2(oXML_XSD.F_FileID2); }
                        catch (Exception) { oTask.F_Status = "ErrorInValidation"; oTask.DB_Update();  throw new Exception("Brak pliku walidującego"); }

                        // Validation stops at the first invalid item, so later items in the same
                        // task are never checked.
                        if (!Validation.ValidateXml(ConnectionString, sTempPath, oFile.F_img, oFile_XSD.F_img, oTask, oTaskItem))
                        {
                            oTask.F_Status = "ErrorInValidation";
                            oTask.DB_Update();
                            throw new Exception("Bład walidacji plików, proces zakończony");
                        }
                    }

                    // A new RequestInit is created for each item, and its Document is built with
                    // that instance's _EncryptionKeyValue. Each stored request therefore holds
                    // exactly one document.
                    foreach (dtJPK_TaskItem oTaskItem in oTaskItems)
                    {
                        RequestInit ri = new RequestInit(oTask.F_VersionID, oCertPEM.F_img);

                        // The upload path gets a new GUID for each item, separate from the path
                        // used during validation.
                        string uploadPath = Bramero.Base.Data.dtSYSettings.GetValue("JPK_Path") + @"\" + Guid.NewGuid().ToString().ToUpper();

                        try
                        {
                            dtJPK_TaskItem.DB_DeleteFiles(oTaskItem.F_TaskItemID);

                            dtSYFiles f = dtSYFiles.DB_GetByID2(oTaskItem.F_FileID2);

                            Document d = new Document(f.F_img, f.F_FileName, oTaskItem.F_TaskItemType, oTaskItem.F_FormCodeType, oTaskItem.F_VersionID, ri._EncryptionKeyValue, uploadPath, oTaskItem);

                            ri._DocumentList.Add(d);

                            // Round-tripping through XmlDocument means malformed request text
                            // makes LoadXml throw. The bytes that are stored are the ones
                            // XmlDocument.Save writes.
                            XmlDocument s = new XmlDocument();
                            s.LoadXml(ri.ToString());
                            MemoryStream ms = new MemoryStream();
                            s.Save(ms);

                            // The request is saved as a new file record with table name
                            // JPK_Signatured. Its id is then linked to the item as
                            // F_RequestFileID.
                            dtSYFiles F = new dtSYFiles();
                            F.F_FileID2 = Guid.NewGuid().ToString().ToUpper();
                            F.F_FileName = oTask.F_TaskName + "_" + oTaskItem.F_TaskItemTypeName + ".xml";
                            F.F_img = ms.ToArray();
                            F.F_FileContentType = "application/xml";
                            F.F_TableName = "JPK_Signatured";
                            F.F_Alt = " ";
                            F.F_ID = " ";
                            F.DB_Update2();

                            oTaskItem.F_RequestFileID = F.F_FileID2;
                            oTaskItem.F_TaskItemStatus = "ToSignature";
                            oTaskItem.DB_Update();


                            // F_Status is still ToControl at this point, so that is the task
                            // status this log entry records.
                            Communication.SendLog(ConnectionString, oTask.F_TaskID, oTaskItem.F_TaskItemID, oTask.F_Status, oTaskItem.F_TaskItemStatus, "INFO", "Plik żądania podpięty do zadania");

                        }
                        catch (Exception)
                        {
                            // Any per-item failure is rethrown with a generic message, which ends
                            // the task. Items handled earlier keep their ToSignature status and
                            // request files. The outer catch still sees ToControl and sets
                            // ErrorInHeader.
                            throw new Exception("Błąd przy generowaniu żądania");

                        }



                    }

                    // Reached only after every item has received a request file.
                    oTask.F_Status = "ToSignature";
                    oTask.F_TaskRunStatus = "FINISH";
                    oTask.DB_Update();

                }
                catch (Exception ex)
                {
                    // A task still in ToControl failed in a step that set no status of its own,
                    // such as request generation, so it becomes ErrorInHeader and FINISH. A task
                    // already set to ErrorInValidation keeps that status.
                    if (oTask.F_Status == "ToControl")
                    { oTask.F_Status = "ErrorInHeader"; oTask.F_TaskRunStatus = "FINISH"; oTask.DB_Update(); }

                    Communication.SendLog(ConnectionString, oTask.F_TaskID, "", oTask.F_Status, "", "ERROR", ex.Message);

                }
            }
        }

        /// <summary>
        /// Each task in ToSend is marked RUN, and only its items in ToSend status are sent. If
        /// every send succeeds, the task becomes SendedNotConfirmed. A task with no ToSend items
        /// moves there too. Any exception marks the task ErrorInSend and FINISH, while items sent
        /// before the failure keep their new status.
        /// </summary>
        public void doSendRequest()
        {
            //get tasks to send
            dtJPK_Task[] oTasks = GetTaskList(dtJPK_Task.TaskStatus.ToSend);

            foreach (dtJPK_Task oTask in oTasks)
            {

                try
                {
                    oTask.F_TaskRunStatus = "RUN";
                    oTask.DB_Update();

                    //for every jpk_taskitem 
                    foreach (dtJPK_TaskItem oTaskItem in dtJPK_TaskItem.DB_GetByTaskID(oTask.F_TaskID))
                    {
                        if (oTaskItem.F_TaskItemStatus == "ToSend")
                        {
                            //get certificate crt
                            if (string.IsNullOrEmpty(oTask.F_CertCRTID))
                            {
                                throw new Exception("Bład walidacji plików, brak certyfikatu CRT");
                            }

                            dtSYFiles oCertCRT = dtSYFiles.DB_GetByID2(oTask.F_CertCRTID);

                            if (oCertCRT == null)
                            {
                                throw new Exception("Bład walidacji plików, brak certyfikatu CRT");
                            }



                            // This reads F_RequestSignedFileID, the signed request, not the
                            // F_RequestFileID that doTaskRequests stored.
                            dtSYFiles oRequestXML = dtSYFiles.DB_GetByID2(oTaskItem.F_RequestSignedFileID);

                            try
                            {
                                //load the request xml
                                XmlDocument doc = new XmlDocument();
                                // Parsing only proves the bytes are well-formed XML. SendJPK posts
                                // the raw bytes, not this document.
                                doc.Load(new MemoryStream(oRequestXML.F_img));
                                SendJPK(oTask, oTaskItem, doc, oCertCRT.F_img, oRequestXML.F_img);
                            }
                            catch (Exception ex)
                            {
                                // The detail goes into this log entry. The rethrown exception
                                // carries only "Błąd", which is the text the task-level log in the
                                // outer catch then records.
                                Communication.SendLog(ConnectionString, oTask.F_TaskID, oTaskItem.F_TaskItemID, oTask.F_Status, oTaskItem.F_TaskItemStatus, "ERROR", "Błąd przy próbie wysłania żądania : " + ex.Message);
                                throw new Exception("Błąd");
                            }
                        }
                    }
                    oTask.F_Status = dtJPK_Task.TaskStatus.SendedNotConfirmed.ToString();
                    oTask.F_TaskRunStatus = "FINISH";
                    oTask.DB_Update();

                }
                catch (Exception ex)
                {
                    // The log is written before the status changes, so it records the status the
                    // task had when it failed.
                    Communication.SendLog(ConnectionString, oTask.F_TaskID, "", oTask.F_Status, "", "ERROR", ex.Message);

                    oTask.F_Status = "ErrorInSend";
                    oTask.F_TaskRunStatus = "FINISH";
                    oTask.DB_Update();
                }



            }
        }

        /// <summary>
        /// Only items in SendedNotConfirmed are polled. The task itself gets only F_TaskRunStatus
        /// written here, and item status changes happen in GetUPO. An exception for one task is
        /// swallowed and the loop continues with the next.
        /// </summary>
        public void doGetUPO()
        {

            foreach (dtJPK_Task oTask in GetTaskList(dtJPK_Task.TaskStatus.SendedNotConfirmed))
            {
                try
                {
                    oTask.F_TaskRunStatus = "RUN";
                    oTask.DB_Update();

                    foreach (dtJPK_TaskItem iTask in dtJPK_TaskItem.DB_GetByTaskID(oTask.F_TaskID))
                    {
                        if (iTask.F_TaskItemStatus == "SendedNotConfirmed")
                        {
                            GetUPO(oTask, iTask);
                        }
                    }
                    oTask.F_TaskRunStatus = "FINISH";
                    oTask.DB_Update();
                }
                catch (Exception)
                {
                }


            }
        }


        /// <summary>
        /// Queries the Status endpoint with the item's F_ReceiptNumber, the reference number saved
        /// by SendJPK, presenting the task's CRT as a TLS client certificate. On HTTP 200 it stores
        /// the UPO, code and description, but marks the item Confirmed only when the UPO is
        /// non-empty, so an item still pending is polled again next run. Other status codes and any
        /// exception change nothing.
        /// </summary>
        private void GetUPO(dtJPK_Task task, dtJPK_TaskItem item)
        {
            ServicePointManager.SecurityProtocol = Tls12;

            dtSYFiles oCRT = dtSYFiles.DB_GetByID2(task.F_CertCRTID);
            // The gateway base URL is a per-department setting in the JPK group. When it is empty,
            // the test gateway address is used and written back, so later calls read the stored
            // value.
            string JPK_URL = dtSYSettings.GetValue(task.F_DepartmentID + "_JPK_URL", "", "JPK");
            if (JPK_URL == "")
            {
                JPK_URL = "https://test-e-dokumenty.mf.gov.pl";
                dtSYSettings.SetValue(task.F_DepartmentID + "_JPK_URL", "https://test-e-dokumenty.mf.gov.pl", "JPK");
            }

            try
            {

                String url = JPK_URL + @"/api/Storage/Status/" + item.F_ReceiptNumber;

                RestClient oRestClient = new RestClient(url);
                var cert = new X509Certificate2();
                cert = new X509Certificate2(oCRT.F_img); // Import(byte[]) throws PlatformNotSupportedException on Mono
                oRestClient.ClientCertificates = new X509CertificateCollection();
                oRestClient.ClientCertificates.Add(cert);

                // The request has no resource path, so it targets the full URL given to the
                // RestClient.
                RestRequest oGetRequest = new RestRequest(Method.GET);
                IRestResponse oInitResponse = oRestClient.Execute(oGetRequest);

                if (oInitResponse.StatusCode == HttpStatusCode.OK)
                {
                    var response = JsonConvert.DeserializeObject<FinishUploadResponse>(oInitResponse.Content);
                    item.F_UPO = response.Upo;
                    item.F_UPOStatusCode = response.Code;
                    item.F_UPOStatusDesc = response.Description;
                    if (!string.IsNullOrEmpty(response.Upo)) item.F_TaskItemStatus = "Confirmed";
                    item.DB_Update();
                }
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Sends one item in three steps: POST the signed request to InitUploadSigned, PUT every
        /// file the gateway lists to its own URL, then confirm through ConfirmSend with the
        /// accepted blob names. Any failure marks the item ErrorInSend, logs it and rethrows a
        /// generic exception, so doSendRequest fails the whole task.
        /// </summary>
        private void SendJPK(dtJPK_Task task, dtJPK_TaskItem item, XmlDocument doc, byte[] Cert, byte[] RequestXML)
        {
            ServicePointManager.SecurityProtocol = Tls12;

            string JPK_URL = dtSYSettings.GetValue(task.F_DepartmentID + "_JPK_URL", "", "JPK");
            if (JPK_URL == "")
            {
                JPK_URL = "https://test-e-dokumenty.mf.gov.pl";
                dtSYSettings.SetValue(task.F_DepartmentID + "_JPK_URL", "https://test-e-dokumenty.mf.gov.pl", "JPK");
            }

            try
            {

                String url = JPK_URL + @"/api/Storage/InitUploadSigned";

                RestClient oRestClient = new RestClient(url);
                var cert = new X509Certificate2();
                cert = new X509Certificate2(Cert); // Import(byte[]) throws PlatformNotSupportedException on Mono
                oRestClient.ClientCertificates = new X509CertificateCollection();
                oRestClient.ClientCertificates.Add(cert);

                RestRequest oPostRequest = new RestRequest(Method.POST);

                // The body is the stored signed bytes exactly as loaded from the database.
                oPostRequest.AddParameter("application/xml", RequestXML, ParameterType.RequestBody);

                IRestResponse oInitResponse = oRestClient.Execute(oPostRequest);

                // A status other than 200, 400 or 500 matches none of the branches and throws
                // nothing, so the caller carries on as if this item had been handled.
                if (oInitResponse.StatusCode == HttpStatusCode.OK)
                {
                    // The raw reply bytes are decoded as text and parsed as JSON. Its
                    // ReferenceNumber feeds both the FinishUpload call and the item's
                    // F_ReceiptNumber.
                    ResponseInitOK oInitResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseInitOK>(new System.IO.StreamReader(new System.IO.MemoryStream(oInitResponse.RawBytes), false).ReadToEnd());
                    Communication.SendLog(ConnectionString, task.F_TaskID, item.F_TaskItemID, task.F_Status, item.F_TaskItemStatus, "Info", "Żądanie wysłane prawidłowo, rozpoczynam wysyłanie plików");

                    FinishUpload oFinishUpload = new FinishUpload();
                    oFinishUpload.ReferenceNumber = oInitResult.ReferenceNumber;

                    item.F_ReceiptNumber = oInitResult.ReferenceNumber;
                    foreach (ResponseInitOK_RequestToUploadFile oUploadFileItem in oInitResult.RequestToUploadFileList)
                    {
                        Communication.SendLog(ConnectionString, task.F_TaskID, item.F_TaskItemID, task.F_Status, item.F_TaskItemStatus, "INFO", "Wysyłanie pliku " + oUploadFileItem.FileName);


                        RestClient oUploadClient = new RestClient(oUploadFileItem.Url);
                        RestRequest oUploadRequest = new RestRequest(Method.PUT);


                        foreach (ResponseInitOK_RequestToUploadFile_Header h in oUploadFileItem.HeaderList)
                        {
                            // Every header the gateway supplies is copied onto the PUT except
                            // Content-MD5.
                            if (h.Key != "Content-MD5")
                                oUploadRequest.AddHeader(h.Key, h.Value);
                        }
                        // The file bytes are found by task id and the file name the gateway lists,
                        // so stored file names must match the names sent in the request. A failed
                        // lookup throws and lands in the catch below.
                        dtSYFiles oFilesContent = dtSYFiles.DB_GetByID2(dtJPK_TaskItemFile.DB_GetByTaskAndName(task.F_TaskID, oUploadFileItem.FileName).F_FileID2);

                        oUploadRequest.AddParameter("application/zip", oFilesContent.F_img, ParameterType.RequestBody);
                        IRestResponse oUploadResponse = oUploadClient.Execute(oUploadRequest);
                        // 201 Created queues the blob name for FinishUpload. A 400 reply carries
                        // an XML Error element whose Code and Message are logged before the upload
                        // is aborted.
                        if (oUploadResponse.StatusCode == HttpStatusCode.Created)
                        {
                            oFinishUpload.AddBlobName(oUploadFileItem.BlobName);
                            Communication.SendLog(ConnectionString, task.F_TaskID, item.F_TaskItemID, task.F_Status, item.F_TaskItemStatus, "INFO", "Plik " + oUploadFileItem.FileName + " wysłany.");
                        }
                        else if (oUploadResponse.StatusCode == HttpStatusCode.BadRequest)
                        {

                            StreamReader sr = new StreamReader(new MemoryStream(oUploadResponse.RawBytes), false);

                            XmlDocument sDoc = new XmlDocument();
                            sDoc.Load(sr);

                            Communication.SendLog(ConnectionString, task.F_TaskID, item.F_TaskItemID, task.F_Status, item.F_TaskItemStatus, "ERROR", sDoc["Error"]["Code"].InnerText + " : " + sDoc["Error"]["Message"].InnerText);

                            throw new Exception("Błąd wysyłki pliku");
                        }
                    }
                        // Runs once after the upload loop, with the blob names of the parts the
                        // storage accepted. If a part's PUT returns neither 201 nor 400, its blob
                        // name is missing and the confirm call still happens (the gateway then
                        // refuses it).
                        if (ConfirmSend(oFinishUpload, Cert, task, item))
                        {
                            // The enum name gives the string "SendedNotConfirmed", which is the
                            // value doGetUPO matches items against. This save also stores
                            // F_ReceiptNumber.
                            item.F_TaskItemStatus = dtJPK_Task.TaskStatus.SendedNotConfirmed.ToString();
                            item.DB_Update();
                        }
                        else
                        {
                            Communication.SendLog(ConnectionString, task.F_TaskID, item.F_TaskItemID, task.F_Status, item.F_TaskItemStatus, "ERROR", "Błąd przy próbie zakończenia przekazu");
                            item.F_TaskItemStatus = "ErrorInSend";
                            item.DB_Update();
                            throw new Exception("Błąd wysyłki");
                        }



                }
                else if (oInitResponse.StatusCode == HttpStatusCode.BadRequest)
                {
                    // A rejected init request is logged at task level, with an empty item id.
                    ResponseInitBadRequest oInitError = Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseInitBadRequest>(new System.IO.StreamReader(new System.IO.MemoryStream(oInitResponse.RawBytes), false).ReadToEnd());

                    Communication.SendLog(ConnectionString, task.F_TaskID, "", task.F_Status, "", "ERROR", oInitError.Message);
                    throw new Exception("Błąd wysyłki żądania");

                }
                else if (oInitResponse.StatusCode == HttpStatusCode.InternalServerError)
                {
                    ResponseInitInernalServerError oInitError = Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseInitInernalServerError>(new System.IO.StreamReader(new System.IO.MemoryStream(oInitResponse.RawBytes), false).ReadToEnd());

                    Communication.SendLog(ConnectionString, task.F_TaskID, item.F_TaskItemID, task.F_Status, item.F_TaskItemStatus, "ERROR", oInitError.Message);
                    throw new Exception("Błąd wysyłki żądania");
                }

            }
            catch (Exception ex)
            {
                // Every failure inside the try ends here, so the item is saved as ErrorInSend,
                // including any receipt number already set, and logged again with the inner
                // exception's message.
                item.F_TaskItemStatus = "ErrorInSend";
                item.DB_Update();

                Communication.SendLog(ConnectionString, task.F_TaskID, item.F_TaskItemID, task.F_Status, item.F_TaskItemStatus, "ERROR", ex.Message);
                throw new Exception("Błąd wysyłki");
            }
        }

        /// <summary>
        /// Posts the serialized FinishUpload as JSON to the FinishUpload endpoint with the same
        /// client certificate. It returns true only on HTTP 200. A 400 logs the gateway's message,
        /// and any other code returns false without a log. The test address is passed as GetValue's
        /// default and is not written back.
        /// </summary>
        private bool ConfirmSend(FinishUpload fu, byte[] Cert, dtJPK_Task task, dtJPK_TaskItem item)
        {
            ServicePointManager.SecurityProtocol = Tls12;

            string JPK_URL = dtSYSettings.GetValue(task.F_DepartmentID + "_JPK_URL", "https://test-e-dokumenty.mf.gov.pl", "JPK");


            String url = JPK_URL + @"/api/Storage/FinishUpload";

            RestClient oRestClient = new RestClient(url);
            var cert = new X509Certificate2();
            cert = new X509Certificate2(Cert); // Import(byte[]) throws PlatformNotSupportedException on Mono
            oRestClient.ClientCertificates = new X509CertificateCollection();
            oRestClient.ClientCertificates.Add(cert);

            RestRequest oPostRequest = new RestRequest(Method.POST);
            string SerializedUpload = JsonConvert.SerializeObject(fu);

            oPostRequest.AddParameter("application/json", SerializedUpload, ParameterType.RequestBody);

            IRestResponse oInitResponse = oRestClient.Execute(oPostRequest);

            if (oInitResponse.StatusCode == HttpStatusCode.OK)
            {

                Communication.SendLog(ConnectionString, task.F_TaskID, item.F_TaskItemID, task.F_Status, item.F_TaskItemStatus, "INFO", "Pliki poprawnie wysłane");
                return true;
            }
            else if (oInitResponse.StatusCode == HttpStatusCode.BadRequest)
            {
                ResponseInitBadRequest oInitError = Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseInitBadRequest>(new System.IO.StreamReader(new System.IO.MemoryStream(oInitResponse.RawBytes), false).ReadToEnd());

                Communication.SendLog(ConnectionString, task.F_TaskID, item.F_TaskItemID, task.F_Status, item.F_TaskItemStatus, "ERROR", oInitError.Message);
                return false;

            }

            return false;


        }

        /// <summary>
        /// Thin wrappers over the data layer. Each do* stage reads its batch once at the start, so
        /// tasks that move into a status during a run wait for the next run.
        /// </summary>
        public dtJPK_Task[] GetTaskList(dtJPK_Task.TaskStatus Status)
        {

            return dtJPK_Task.DB_GetByStatus(Status);

        }

        public dtJPK_TaskItem[] GetTaskItems(dtJPK_Task task)
        {
            return dtJPK_TaskItem.DB_GetByTaskID(task.F_TaskID);
        }

    }
}
