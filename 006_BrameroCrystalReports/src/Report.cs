/*
 * Produces Crystal Reports output from a report file: it either opens a viewer form or exports the
 * report to a stream. Before export, the database logon or an XML data file location is applied to
 * the main report and its subreports. Each prompted parameter is then filled with a value, taken
 * from an XML dataset or from a semicolon-separated parameter string and converted to the
 * parameter's field type. The DB fields must be set first, through InitializeDB or the Config
 * setter, and FilePath must name the report before GetOutputStream2 or GetParameterNames runs.
 */
using System;
using System.Windows.Forms;
using CrystalDecisions.Windows.Forms;
using System.IO;
using System.Collections;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using System.Data;
using System.ComponentModel;
using System.Data.SqlClient;
using Microsoft.Win32;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using System.Threading;
using System.Security.Cryptography;
using Bramero.Tools.Interfaces;
namespace Bramero.Crystal.Reports
{
    public class Report : IARxReport
    {
        /// <summary>
        /// Server, database, user and password are copied into the ConnectionInfo built by
        /// SetOLEDBLogon. Subreport tables also get the server and database through
        /// updateAtributes.
        /// </summary>
        public string DBServer = "";

        public string DBUserID = "";

        public string DBPassword = "";

        public string DBDatabase = "";

        /// <summary>
        /// Path of the report file loaded by GetOutputStream2 and GetParameterNames.
        /// </summary>
        private string pFilePath = "";

        /// <summary>
        /// Both GetOutputStream overloads clear this before building the viewer form, and nothing
        /// in this class sets it back to true.
        /// </summary>
        public bool CanShowForm = true;

        /// <summary>
        /// A non-empty path here makes SetDatabaseConnection point every table at this file instead
        /// of logging on to the database.
        /// </summary>
        public string XMLDataFile = "";

        /// <summary>
        /// When non-null, GetParamValue reads values from its first table's first row. When null,
        /// GetParamValue parses mParamString instead.
        /// </summary>
        public DataSet ParameterDataset = null;

        private string pConnectionString;

        /// <summary>
        /// Parameter string saved by SetParams with one trailing semicolon removed. GetParamValue
        /// parses it only while ParameterDataset is null.
        /// </summary>
        private string mParamString = "";

        private Bramero.Tools.Settings.ConfigSettingsDatabase pConfig;

        /// <summary>
        /// Describes one prompted parameter returned by GetParameterNames. DefaultValue holds each
        /// default followed by ";", for example "1;2;". It stays null when the parameter has no
        /// defaults.
        /// </summary>
        public class Param
        {
            public string ParamFieldName;

            public string ParamPrompt;

            public string DefaultValue;
        }

        public Report()
        {

        }

        /// <summary>
        /// Goes through the Config setter, so the four DB fields are filled from the settings at
        /// once. A null vConfig throws there when its members are read.
        /// </summary>
        public Report(Bramero.Tools.Settings.ConfigSettingsDatabase vConfig)
        {
            Config = vConfig;
        }

        /// <summary>
        /// Sets the logon values directly. This is the alternative to passing a config object.
        /// </summary>
        public void InitializeDB(string vDBServer, string vDBDatabase, string vDBUserID, string vDBPassword)
        {
            DBServer = vDBServer;
            DBDatabase = vDBDatabase;
            DBUserID = vDBUserID;
            DBPassword = vDBPassword;
        }

        public string FilePath
        {
            get
            {
                return pFilePath;
            }
            set
            {
                pFilePath = value;
            }
        }

        public string ConnectionString
        {
            get
            {
                return pConnectionString;
            }
            set
            {
                pConnectionString = value;
            }
        }

        public Bramero.Tools.Settings.ConfigSettingsDatabase Config
        {
            get
            {
                return pConfig;
            }
            // Overwrites all four DB fields, so any values from an earlier InitializeDB call are
            // replaced. The password is stored in the form GetDecodePasswordSQL returns.
            set
            {
                pConfig = value;
                DBServer = pConfig.SQLServerName;
                DBDatabase = pConfig.SQLDatabase;
                DBPassword = pConfig.GetDecodePasswordSQL();
                DBUserID = pConfig.SQLUsername;
            }
        }

        /// <summary>
        /// If the XML cannot be read, ParameterDataset is set back to null. GetParamValue then
        /// falls back to the command-line style string.
        /// </summary>
        public void SetXMLParams(string XMLStr)
        {
            ParameterDataset = new DataSet();
            try
            {
                ParameterDataset.ReadXml(new StringReader(XMLStr));
            }
            catch (Exception ex)
            {
                ParameterDataset = null;
            }
        }

        /// <summary>
        /// Drops only one trailing semicolon: "a=1;b=2;" becomes "a=1;b=2", and "a=1;;" becomes
        /// "a=1;". A string without a trailing semicolon is stored as given.
        /// </summary>
        public void SetParams(string vParamsString)
        {
            if (Strings.Right(vParamsString, 1) == ";")
            {
                mParamString = vParamsString.Substring(0, vParamsString.Length - 1);
            }
            else
            {
                mParamString = vParamsString;
            }
        }

        /// <summary>
        /// Dataset values come back as strings; the command-line path returns whatever
        /// GetSubParameterValue yields. The dataset path throws if the first table has no row or no
        /// column with this name. Either way, GetValue later converts the result to the parameter's
        /// type.
        /// </summary>
        public object GetParamValue(string vParamName)
        {
            object result;
            if (ParameterDataset == null)
            {
                Bramero.Tools.CommandLine.Parameter commandLineParameter = new Bramero.Tools.CommandLine.Parameter(mParamString);
                result = commandLineParameter.GetSubParameterValue(vParamName);
                commandLineParameter = null;
            }
            else
            {
                result = ParameterDataset.Tables[0].Rows[0][vParamName].ToString();
            }

            return result;
        }

        public void SetParamValue(string vParamName, object vParamValue)
        {

        }

        /// <summary>
        /// The viewer form gets this instance through the interface and returns its dialog result.
        /// CanShowForm is left unchanged here.
        /// </summary>
        public DialogResult ShowDialog()
        {
            Forms.frmViever objfrmViever = new Forms.frmViever((IARxReport)this);
            return objfrmViever.ShowDialog();
        }

        public void Show()
        {
            Forms.frmViever objfrmViever = new Forms.frmViever((IARxReport)this);
            objfrmViever.Show();
        }

        /// <summary>
        /// CanShowForm is cleared before the form is constructed, so the form is created for its
        /// ReportObject rather than for display. That object does the export.
        /// </summary>
        public Stream GetOutputStream(CrystalDecisions.Shared.ExportFormatType vOutputFormat)
        {
            CanShowForm = false;
            Forms.frmViever objfrmViever = new Forms.frmViever((IARxReport)this);
            return objfrmViever.ReportObject.ExportToStream(vOutputFormat);
        }

        public Stream GetOutputStream(IARxReport.eOutputType vOutputFormat)
        {
            CanShowForm = false;
            Forms.frmViever objfrmViever = new Forms.frmViever((IARxReport)this);
            // Numeric cast: each eOutputType member maps to the ExportFormatType with the same
            // underlying number.
            return objfrmViever.ReportObject.ExportToStream((ExportFormatType)vOutputFormat);
        }

        /// <summary>
        /// Loads a temporary copy of the report, applies the connection, refreshes, sets
        /// parameters, then exports without any form.
        /// </summary>
        public Stream GetOutputStream2(IARxReport.eOutputType vOutputFormat, bool IfBlackSectionReturnEmpty = false)
        {
            ReportDocument crReportDocument = new ReportDocument();
            // Opening by temp copy loads a temporary copy of the file rather than the file itself.
            crReportDocument.Load(FilePath, OpenReportMethod.OpenReportByTempCopy);
            SetDatabaseConnection(ref crReportDocument);
            crReportDocument.Refresh();
            SetParameters(ref crReportDocument);
            // PDF is both the starting value and the result for any eOutputType not listed in the
            // switch.
            ExportFormatType vOutType = ExportFormatType.PortableDocFormat;
            switch (vOutputFormat)
            {
                case Bramero.Tools.Interfaces.IARxReport.eOutputType.PDF:
                    vOutType = ExportFormatType.PortableDocFormat;
                    break;
                case Bramero.Tools.Interfaces.IARxReport.eOutputType.Excel:
                    vOutType = ExportFormatType.Excel;
                    break;
                case Bramero.Tools.Interfaces.IARxReport.eOutputType.Word:
                    vOutType = ExportFormatType.WordForWindows;
                    break;
                case Bramero.Tools.Interfaces.IARxReport.eOutputType.RTF:
                    vOutType = ExportFormatType.RichText;
                    break;
            }
            Stream inStream;
            try
            {
                inStream = crReportDocument.ExportToStream(vOutType);
            }
            catch (Exception ex)
            {
                throw;
            }
            Stream outStream;
            // With the flag set, an export under 5000 bytes yields null instead of a stream. For
            // example, a 4200-byte PDF returns null, while a 6000-byte one is returned. The
            // document is closed only on the path that returns the stream.
            if (IfBlackSectionReturnEmpty && inStream.Length < 5000)
            {
                outStream = null;
            }
            else
            {
                crReportDocument.Close();
                crReportDocument = null;
                outStream = inStream;
            }
            return outStream;
        }

        /// <summary>
        /// A null XMLDataFile, like an empty one, selects the database logon.
        /// </summary>
        internal void SetDatabaseConnection(ref ReportDocument rReportObject)
        {
            if (string.IsNullOrEmpty(XMLDataFile))
            {
                SetOLEDBLogon(ref rReportObject);
            }
            else
            {
                SetXMLDB(ref rReportObject);
            }
        }

        /// <summary>
        /// Applies the same connection to every table of one report and tests each table's
        /// connectivity after applying it.
        /// </summary>
        private void SetDBLogonForReport(ConnectionInfo myConnectionInfo, ReportDocument myReportDocument)
        {
            Tables tables = myReportDocument.Database.Tables;
            foreach (Table obj in tables)
            {
                TableLogOnInfo tableLogOnInfo = obj.LogOnInfo;
                tableLogOnInfo.ConnectionInfo = myConnectionInfo;
                obj.ApplyLogOnInfo(tableLogOnInfo);
                obj.TestConnectivity();
            }
        }

        /// <summary>
        /// Walks every object in every section. For each subreport object, it opens the subreport
        /// by name and passes it to SetDBLogonForReport.
        /// </summary>
        private void SetDBLogonForSubreports(ConnectionInfo myConnectionInfo, ReportDocument myReportDocument)
        {
            Sections sections = myReportDocument.ReportDefinition.Sections;
            foreach (Section obj in sections)
            {
                ReportObjects reportObjects = obj.ReportObjects;
                foreach (ReportObject reportObject in reportObjects)
                {
                    if (reportObject.Kind == ReportObjectKind.SubreportObject)
                    {
                        SubreportObject subreportObject = (SubreportObject)reportObject;
                        ReportDocument reportDocument = subreportObject.OpenSubreport(subreportObject.SubreportName);
                        SetDBLogonForReport(myConnectionInfo, reportDocument);
                    }
                }
            }
        }

        private void SetOLEDBLogon(ref ReportDocument crReportDocument)
        {

            Sections sections;
            ReportObjects reportObjects;
            // CRQE connection built from the DB fields and shared by the main report's tables and
            // every subreport's tables.
            ConnectionInfo myConnectionInfo = new ConnectionInfo();
            myConnectionInfo.ServerName = DBServer;
            myConnectionInfo.DatabaseName = DBDatabase;
            myConnectionInfo.UserID = DBUserID;
            myConnectionInfo.Password = DBPassword;
            myConnectionInfo.Type = ConnectionInfoType.CRQE;

            // Main report tables receive only the logon info; updateAtributes is run only for
            // subreport tables below.
            Tables tables = crReportDocument.Database.Tables;
            foreach (Table obj in tables)
            {
                var reportTable = obj;
                TableLogOnInfo tableLogOnInfo = reportTable.LogOnInfo;
                tableLogOnInfo.ConnectionInfo = myConnectionInfo;
                reportTable.ApplyLogOnInfo(tableLogOnInfo);
            }

            sections = crReportDocument.ReportDefinition.Sections;
            foreach (Section section in sections)
            {
                reportObjects = section.ReportObjects;
                foreach (ReportObject reportObject in reportObjects)
                {
                    if (reportObject.Kind == ReportObjectKind.SubreportObject)
                    {
                        var subreportObject = (SubreportObject)reportObject;
                        tables = subreportObject.OpenSubreport(subreportObject.SubreportName).Database.Tables;
                        foreach (Table table in tables)
                        {
                            var subreportTable = table;
                            TableLogOnInfo tableLogOnInfo = subreportTable.LogOnInfo;
                            tableLogOnInfo.ConnectionInfo = myConnectionInfo;
                            subreportTable.ApplyLogOnInfo(tableLogOnInfo);
                            // LogOnInfo is read again after applying, so updateAtributes works on
                            // the object the table returns now, not on the local copy.
                            TableLogOnInfo logInfo = subreportTable.LogOnInfo;
                            updateAtributes(ref logInfo);
                            subreportTable = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each if tests that the name differs, so the else branches are the matches: "Initial
        /// Catalog" gets DBDatabase, "Data Source" gets DBServer, and "Connect Timeout" gets 60. Any other attribute is left unchanged.
        /// </summary>
        private void updateAtributes(ref TableLogOnInfo cInfo)
        {
            foreach (NameValuePair2 attribute in cInfo.ConnectionInfo.Attributes.Collection)
            {
                // Only attributes whose value is a DbConnectionAttributes are descended into.
                // Their inner Collection is fetched through late binding, and each pair in it is
                // checked by name.
                if (attribute.Value is DbConnectionAttributes)
                {
                    foreach (NameValuePair2 connectionAttribute in (IEnumerable)NewLateBinding.LateGet(attribute.Value, null, "Collection", new object[]{}, null, null, null))
                    {
                        string attributeName = connectionAttribute.Name.ToString();
                        if (attributeName != "Initial Catalog")
                        {
                            if (attributeName != "Data Source")
                            {
                                if (attributeName != "Connect Timeout")
                                {
                                }
                                else
                                {
                                    connectionAttribute.Value = 60;
                                }

                            }
                            else
                                connectionAttribute.Value = DBServer;

                        }
                        else
                            connectionAttribute.Value = DBDatabase;

                    }
                }
            }
        }

        /// <summary>
        /// For each parameter that is not skipped: clear its current values, fetch a raw value by
        /// name, convert it by field type, and apply it as one discrete value. Any failure is
        /// rethrown as a new Exception carrying only a message built from vTryStep, not the
        /// original exception.
        /// </summary>
        internal void SetParameters(ref ReportDocument rReportObject)
        {
            short I = default;
            int vTryStep
            = 0;
            string vTryErrorDesc
            = "";
            ParameterDiscreteValue paramVal;
            ParameterValues paramVals;
            ParameterFieldDefinition paramDef = default;
            Object vNewVal;
            try
            {
                // With no parameter fields, loopTo is -1 and the loop body never runs.
                short loopTo = (short)(checked(((FieldDefinitions)rReportObject.DataDefinition.ParameterFields).Count - 1));
                for (I = 0; I <= loopTo; I++)
                {
                    vNewVal = null;
                    bool chkParam = true;
                    paramVals = new ParameterValues();
                    vTryStep = 1;
                    // vTryStep records the last stage reached. A failure here leaves 1, and a
                    // failure in the skip test or in Clear leaves 2.
                    paramDef = rReportObject.DataDefinition.ParameterFields[I];
                    vTryStep = 2;
                    // && binds tighter than ||, so this reads as (name longer than 3 and starting
                    // with "pm-", any case) or linked. Such parameters are skipped. A name that is
                    // exactly "pm-" is not skipped.
                    if (paramDef.ParameterFieldName.Length > 3 && paramDef.ParameterFieldName.Substring(0, 3).ToLower() == "pm-" || paramDef.IsLinked())
                    {
                        chkParam = false;
                    }
                    if (chkParam)
                    {
                        rReportObject.DataDefinition.ParameterFields[I].CurrentValues.Clear();
                        vTryStep = 3;
                        paramVal = new ParameterDiscreteValue();
                        vTryStep = 4;
                        vNewVal = GetParamValue(paramDef.ParameterFieldName);
                        vTryStep = 4;
                        // Converts using the field's ValueType. For example, "12" for an
                        // Int32sField becomes the double 12.
                        vNewVal = GetValue(rReportObject.DataDefinition.ParameterFields[I], vNewVal);
                        vTryStep = 6;
                        paramVal.Value = vNewVal;
                        vTryStep = 7;
                        paramVals.Add(paramVal);
                        vTryStep = 8;
                        rReportObject.DataDefinition.ParameterFields[I].ApplyCurrentValues(paramVals);
                    }
                }
            }
            catch (Exception ex)
            {
                switch (vTryStep)
                {
                    case 1:
                        // Step 1 message ends with the index of the parameter that could not be
                        // read.
                        vTryErrorDesc = "Brak parametru o indeksie " + (int)I;
                        break;
                    case 2:
                        vTryErrorDesc = "Błąd kasowania poprzedniej wartości";
                        break;
                    case 3:
                        // Steps 3 to 8 share one format: the exception message, " - [", the step
                        // number, "]", then the parameter name. For example, "Bad value -
                        // [6]Year".
                        vTryErrorDesc = ex.Message + " - [" + vTryStep.ToString() + "]" + paramDef.ParameterFieldName;
                        break;

                    case 4:
                        vTryErrorDesc = ex.Message + " - [" + vTryStep.ToString() + "]" + paramDef.ParameterFieldName;
                        break;

                    case 5:
                        vTryErrorDesc = ex.Message + " - [" + vTryStep.ToString() + "]" + paramDef.ParameterFieldName;
                        break;
                    case 6:
                        vTryErrorDesc = ex.Message + " - [" + vTryStep.ToString() + "]" + paramDef.ParameterFieldName;
                        break;
                    case 7:
                        vTryErrorDesc = ex.Message + " - [" + vTryStep.ToString() + "]" + paramDef.ParameterFieldName;
                        break;
                    case 8:
                        vTryErrorDesc = ex.Message + " - [" + vTryStep.ToString() + "]" + paramDef.ParameterFieldName;
                        break;
                    default:
                        // Any other step value gets a fixed prefix in front of the same format.
                        vTryErrorDesc = "Inny błąd - " + ex.Message + " - [" + vTryStep.ToString() + "]" + paramDef.ParameterFieldName;
                        break;
                }
                throw new Exception(vTryErrorDesc);
            }
        }

        /// <summary>
        /// Integer, number and currency fields become double, date and time fields become DateTime,
        /// and string fields become string, all through the Visual Basic conversion rules. Any
        /// other type is returned unchanged. For example, "True" for a BooleanField becomes true. A
        /// value those rules cannot convert throws, which SetParameters reports under step 4.
        /// </summary>
        private object GetValue(ParameterFieldDefinition fpi, object fieldValue)
        {
            object result;
            switch (fpi.ValueType)
            {
                case FieldValueType.Int8sField:
                case FieldValueType.Int8uField:
                case FieldValueType.Int16sField:
                case FieldValueType.Int16uField:
                case FieldValueType.Int32sField:
                case FieldValueType.Int32uField:
                case FieldValueType.NumberField:
                    result = Conversions.ToDouble(fieldValue);
                    break;
                case FieldValueType.BooleanField:
                    result = Conversions.ToBoolean(fieldValue);
                    break;
                case FieldValueType.CurrencyField:
                    result = Conversions.ToDouble(fieldValue);
                    break;
                case FieldValueType.DateField:
                case FieldValueType.TimeField:
                case FieldValueType.DateTimeField:
                    result = Conversions.ToDate(fieldValue);
                    break;
                case FieldValueType.StringField:
                    result = Conversions.ToString(fieldValue);
                    break;
                default:
                    result = fieldValue;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Uses the same skip rule as SetParameters, so it lists exactly the parameters
        /// SetParameters would fill, each with its prompt and its joined default values.
        /// </summary>
        public Param[] GetParameterNames()
        {
            Param[] PArr;
            // Created before the loop so that vParamVal.GetType() at the end works even when no
            // parameter is kept. In that case the result is an empty Param array.
            Param vParamVal = new Param();
            ParameterFieldDefinition paramDef;
            ArrayList PArrL = new ArrayList();
            short i;
            ReportDocument rpt = new ReportDocument();
            rpt.Load(FilePath);
            short loopTo = (short)(checked(((FieldDefinitions)rpt.DataDefinition.ParameterFields).Count - 1));
            for (i = 0; i <= loopTo; i++)
            {
                paramDef = rpt.DataDefinition.ParameterFields[(int)i];
                bool chkParam = true;
                if (paramDef.ParameterFieldName.Length > 3 && paramDef.ParameterFieldName.Substring(0, 3).ToLower() == "pm-" || paramDef.IsLinked())
                {
                    chkParam = false;
                }
              
                if (chkParam)
                {
                    vParamVal = new Param();
                    vParamVal.ParamFieldName = paramDef.ParameterFieldName;
                    vParamVal.ParamPrompt = paramDef.PromptText;
                    short j;
                    short loopTo1 = (short)(checked(paramDef.DefaultValues.Count - 1));
                    for (j = 0; j <= loopTo1; j++)
                    {
                        {
                            // Each default is cast to a discrete value, so a default that is not a
                            // ParameterDiscreteValue makes this cast throw.
                            var defaultValue = (ParameterDiscreteValue)paramDef.DefaultValues[(int)j];
                            // DefaultValue starts null, and null plus "1;" gives "1;", so two
                            // defaults 1 and 2 produce "1;2;".
                            vParamVal.DefaultValue += defaultValue.Value.ToString() + ";";
                        }
                    }

                    PArrL.Add(vParamVal);
                }
            }
            rpt.Close();
            rpt = null;
            // Converts the ArrayList to a typed Param[] using the element type taken from
            // vParamVal.
            PArr = (Param[])PArrL.ToArray(vParamVal.GetType());
            return PArr;
        }

        /// <summary>
        /// Sets every table's Location to XMLDataFile in the main report and in each subreport
        /// found in any section. No logon info is applied on this path.
        /// </summary>
        private void SetXMLDB(ref ReportDocument rCrystalReport)
        {
            short p;
            // The loop runs from 1 to Count and indexes with p - 1, so table indexes 0 to Count -
            // 1 are covered; a count of zero skips the loop.
            short loopTo = (short)rCrystalReport.Database.Tables.Count;
            for (p = 1; p <= loopTo; p++)
            {
                rCrystalReport.Database.Tables[checked(p - 1)].Location = XMLDataFile;
            }

            var subReportsObject = new ReportDocument();
            Sections subRepDocSections;
            ReportObjects subRepDocObjects;
            ReportObject subRepDocObject;
            subRepDocSections = rCrystalReport.ReportDefinition.Sections;
            foreach (Section subRepDocSection in subRepDocSections)
            {
                subRepDocObjects = subRepDocSection.ReportObjects;
                foreach (ReportObject obj in subRepDocObjects)
                {
                    subRepDocObject = obj;
                    if (subRepDocObject.Kind == ReportObjectKind.SubreportObject)
                    {
                        var subRepDocObject2 = (SubreportObject)subRepDocObject;
                        // Replaces the ReportDocument created before the loops with the opened
                        // subreport, whose tables are then pointed at the XML file.
                        subReportsObject = subRepDocObject2.OpenSubreport(subRepDocObject2.SubreportName);
                        short p2;
                        short loopTo1 = (short)subReportsObject.Database.Tables.Count;
                        for (p2 = 1; p2 <= loopTo1; p2++)
                        {
                            subReportsObject.Database.Tables[checked(p2 - 1)].Location = XMLDataFile;
                        }
                    }
                }
            }
        }
    }
}
