// Stand-in for the SAP Crystal Reports .NET engine (CrystalDecisions.CrystalReports.Engine), which
// cannot be had here. It reads a plain XML template instead of a .rpt file:
//   <Report Title="...">
//     <Table Name="Orders" />
//     <Parameter Name="Customer" Type="StringField" Prompt="..." Linked="false"><Default>Jan</Default></Parameter>
//     <Subreport Name="Lines"><Table Name="OrderLines" /></Subreport>
//   </Report>
// (Type: a FieldValueType name, StringField when left out.) It keeps the logon, table locations
// and parameter values it is given and exports a document that lists them (Export.cs). It runs
// no query: there is no data section.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument
    {
        internal string Title = "";
        internal string FileName = "";
        internal readonly Dictionary<string, ReportDocument> Subreports = new Dictionary<string, ReportDocument>(StringComparer.OrdinalIgnoreCase);

        public Database Database = new Database();
        public ReportDefinition ReportDefinition = new ReportDefinition();
        public DataDefinition DataDefinition = new DataDefinition();

        public void Load(string filename)
        {
            Load(filename, OpenReportMethod.OpenReportByDefault);
        }

        /// <summary>
        /// OpenReportByTempCopy reads a copy in the temp folder, so the template file itself is
        /// not held open.
        /// </summary>
        public void Load(string filename, OpenReportMethod openMethod)
        {
            XmlDocument template = new XmlDocument();
            if (openMethod == OpenReportMethod.OpenReportByTempCopy)
            {
                string copy = Path.GetTempFileName();
                File.Copy(filename, copy, true);
                template.Load(copy);
                File.Delete(copy);
            }
            else
                template.Load(filename);
            FileName = Path.GetFileName(filename);
            Read(template.DocumentElement);
        }

        private void Read(XmlElement report)
        {
            Title = report.GetAttribute("Title");
            Section details = new Section();
            ReportDefinition.Sections.Add(details);
            foreach (XmlElement item in report.SelectNodes("*"))
            {
                string name = item.GetAttribute("Name");
                if (item.Name == "Table")
                    Database.Tables.Add(new Table { Name = name, Location = name });
                else if (item.Name == "Parameter")
                    DataDefinition.ParameterFields.Add(new ParameterFieldDefinition(item));
                else if (item.Name == "Subreport")
                {
                    ReportDocument subreport = new ReportDocument();
                    subreport.Read(item);
                    subreport.Title = name;
                    Subreports[name] = subreport;
                    details.ReportObjects.Add(new SubreportObject(this, name));
                }
            }
        }

        /// <summary>
        /// Discards the values the parameters had, as a refresh of the data does.
        /// </summary>
        public void Refresh()
        {
            for (int i = 0; i < DataDefinition.ParameterFields.Count; i++)
                DataDefinition.ParameterFields[i].CurrentValues.Clear();
        }

        /// <summary>
        /// A name that matches no parameter is passed over silently here, whereas Crystal Reports
        /// throws an invalid-index exception.
        /// </summary>
        public void SetParameterValue(string name, object val)
        {
            for (int i = 0; i < DataDefinition.ParameterFields.Count; i++)
                if (string.Equals(DataDefinition.ParameterFields[i].ParameterFieldName, name, StringComparison.OrdinalIgnoreCase))
                {
                    ParameterValues values = new ParameterValues();
                    values.Add(new ParameterDiscreteValue { Value = val });
                    DataDefinition.ParameterFields[i].ApplyCurrentValues(values);
                }
        }

        public Stream ExportToStream(ExportFormatType formatType)
        {
            return Export.Write(this, formatType);
        }

        /// <summary>
        /// Releases the loaded template: the document is empty afterwards.
        /// </summary>
        public void Close()
        {
            Title = "";
            FileName = "";
            Subreports.Clear();
            Database = new Database();
            ReportDefinition = new ReportDefinition();
            DataDefinition = new DataDefinition();
        }

        /// <summary>
        /// The text of the document: title, tables with their location and logon, parameters
        /// with their current values, then each subreport the same way.
        /// </summary>
        internal List<string> Lines()
        {
            List<string> lines = new List<string>();
            lines.Add(Title);
            foreach (Table table in Database.Tables)
            {
                ConnectionInfo logon = table.LogOnInfo.ConnectionInfo;
                lines.Add(string.Format("Table {0}: Location={1}; Server={2}; Database={3}; User={4}",
                    table.Name, table.Location, logon.ServerName, logon.DatabaseName, logon.UserID));
            }
            for (int i = 0; i < DataDefinition.ParameterFields.Count; i++)
            {
                ParameterFieldDefinition field = DataDefinition.ParameterFields[i];
                List<string> values = new List<string>();
                foreach (ParameterValue value in field.CurrentValues)
                    values.Add(Convert.ToString(((ParameterDiscreteValue)value).Value, System.Globalization.CultureInfo.InvariantCulture));
                lines.Add(string.Format("{0} = {1}", field.ParameterFieldName, string.Join(", ", values)));
            }
            foreach (ReportDocument subreport in Subreports.Values)
                foreach (string line in subreport.Lines())
                    lines.Add("Subreport " + line);
            return lines;
        }
    }

    public class Database
    {
        public Tables Tables = new Tables();
    }

    /// <summary>
    /// As a plain list, Tables can be indexed only by position; the library's collection also finds
    /// a table by name.
    /// </summary>
    public class Tables : List<Table>
    {
    }

    public class Table
    {
        public string Name;
        public string Location;
        public TableLogOnInfo LogOnInfo = new TableLogOnInfo();

        public void ApplyLogOnInfo(TableLogOnInfo logonInfo)
        {
            LogOnInfo = logonInfo;
        }

        /// <summary>
        /// Opens and closes a SQL Server connection with the table's logon.
        /// </summary>
        public bool TestConnectivity()
        {
            // Only a SQL Server connection with a user name and password is tried, whatever
            // ConnectionInfo.Type and Attributes say; the library tests through the report's own
            // database driver.
            ConnectionInfo logon = LogOnInfo.ConnectionInfo;
            using (SqlConnection connection = new SqlConnection(string.Format("Data Source={0};Initial Catalog={1};User ID={2};Password={3}",
                logon.ServerName, logon.DatabaseName, logon.UserID, logon.Password)))
            {
                connection.Open();
            }
            return true;
        }
    }

    public class ReportDefinition
    {
        public Sections Sections = new Sections();
    }

    public class Sections : List<Section>
    {
    }

    public class Section
    {
        public ReportObjects ReportObjects = new ReportObjects();
    }

    public class ReportObjects : List<ReportObject>
    {
    }

    public class ReportObject
    {
        public ReportObjectKind Kind;
    }

    public class SubreportObject : ReportObject
    {
        private readonly ReportDocument pOwner;
        public string SubreportName;

        internal SubreportObject(ReportDocument owner, string name)
        {
            pOwner = owner;
            SubreportName = name;
            Kind = ReportObjectKind.SubreportObject;
        }

        public ReportDocument OpenSubreport(string subreportName)
        {
            return pOwner.Subreports[subreportName];
        }
    }

    public class DataDefinition
    {
        public ParameterFieldDefinitions ParameterFields = new ParameterFieldDefinitions();
    }

    public class FieldDefinition
    {
    }

    public class FieldDefinitions : List<FieldDefinition>
    {
    }

    public class ParameterFieldDefinitions : FieldDefinitions
    {
        /// <summary>
        /// Fields are reached here only by position; the library's collection also takes a
        /// parameter name as the index.
        /// </summary>
        public new ParameterFieldDefinition this[int index]
        {
            get { return (ParameterFieldDefinition)base[index]; }
        }
    }

    public class ParameterFieldDefinition : FieldDefinition
    {
        private readonly bool pLinked;
        public string ParameterFieldName;
        public string PromptText;
        public FieldValueType ValueType = FieldValueType.StringField;
        public ParameterValues DefaultValues = new ParameterValues();
        /// <summary>
        /// Changes made straight to this list count here; in Crystal Reports they take effect only
        /// once passed to ApplyCurrentValues.
        /// </summary>
        public ParameterValues CurrentValues = new ParameterValues();

        internal ParameterFieldDefinition(XmlElement parameter)
        {
            ParameterFieldName = parameter.GetAttribute("Name");
            PromptText = parameter.GetAttribute("Prompt");
            if (parameter.HasAttribute("Type"))
                ValueType = (FieldValueType)Enum.Parse(typeof(FieldValueType), parameter.GetAttribute("Type"));
            pLinked = parameter.GetAttribute("Linked") == "true";
            foreach (XmlElement value in parameter.SelectNodes("Default"))
                DefaultValues.Add(new ParameterDiscreteValue { Value = value.InnerText });
        }

        public bool IsLinked()
        {
            return pLinked;
        }

        public void ApplyCurrentValues(ParameterValues currentValues)
        {
            CurrentValues = new ParameterValues();
            CurrentValues.AddRange(currentValues);
        }
    }
}
