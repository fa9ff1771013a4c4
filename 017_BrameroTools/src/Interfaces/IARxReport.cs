using System.IO;
using System.Windows.Forms;

namespace Bramero.Tools.Interfaces
{
    /// <summary>
    /// One report template and how it is filled and put out, whatever engine renders it
    /// (Bramero.Crystal.Reports.Report is the Crystal one): logon, template file, parameters
    /// ("k=v;k=v" or XML), viewer, export.
    /// </summary>
    public partial interface IARxReport
    {
        /// <summary>
        /// Output formats; the numbers are those of the engine's export formats
        /// (CrystalDecisions.Shared.ExportFormatType), so one may stand for the other.
        /// </summary>
        enum eOutputType { RTF = 2, Word = 3, Excel = 4, PDF = 5 }

        string FilePath { get; set; }

        string ConnectionString { get; set; }

        Bramero.Tools.Settings.ConfigSettingsDatabase Config { get; set; }

        void InitializeDB(string vDBServer, string vDBDatabase, string vDBUserID, string vDBPassword);

        void SetXMLParams(string XMLStr);

        void SetParams(string vParamsString);

        object GetParamValue(string vParamName);

        void SetParamValue(string vParamName, object vParamValue);

        DialogResult ShowDialog();

        void Show();

        Stream GetOutputStream(eOutputType vOutputFormat);

        Stream GetOutputStream2(eOutputType vOutputFormat, bool IfBlackSectionReturnEmpty = false);
    }
}
