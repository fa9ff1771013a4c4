// Stand-in for SAP Crystal Reports .NET (not to be had here): the CrystalDecisions.Shared types
// that Bramero.Crystal.Reports uses, as plain holders. See ReportDocument.cs for the engine.
using System.Collections.Generic;

namespace CrystalDecisions.Shared
{
    /// <summary>
    /// Only four of the library's export formats are defined here.
    /// </summary>
    public enum ExportFormatType { RichText = 2, WordForWindows = 3, Excel = 4, PortableDocFormat = 5 }

    public enum OpenReportMethod { OpenReportByDefault, OpenReportByTempCopy }

    public enum ConnectionInfoType { CRQE }

    public enum ReportObjectKind { SubreportObject }

    public enum FieldValueType
    {
        Int8sField, Int8uField, Int16sField, Int16uField, Int32sField, Int32uField, NumberField,
        CurrencyField, BooleanField, DateField, TimeField, StringField, DateTimeField
    }

    public class ConnectionInfo
    {
        public string ServerName = "";
        public string DatabaseName = "";
        public string UserID = "";
        public string Password = "";
        public ConnectionInfoType Type;
        public DbConnectionAttributes Attributes = new DbConnectionAttributes();
    }

    public class DbConnectionAttributes
    {
        public List<NameValuePair2> Collection = new List<NameValuePair2>();
    }

    public class NameValuePair2
    {
        public object Name;
        public object Value;
    }

    public class TableLogOnInfo
    {
        public ConnectionInfo ConnectionInfo = new ConnectionInfo();
    }

    public class ParameterValue
    {
    }

    public class ParameterDiscreteValue : ParameterValue
    {
        public object Value;
    }

    public class ParameterValues : List<ParameterValue>
    {
    }
}
