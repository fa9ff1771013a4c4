// Stand-in for SAP Crystal Reports .NET: the WinForms viewer control
// (CrystalDecisions.Windows.Forms). It shows the lines of the ReportDocument it is given as read-only text.
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : UserControl
    {
        private readonly TextBox pPage = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
        private object pReportSource;

        public CrystalReportViewer()
        {
            Controls.Add(pPage);
        }

        public object ReportSource
        {
            get { return pReportSource; }
            set
            {
                pReportSource = value;
                pPage.Lines = ((ReportDocument)value).Lines().ToArray();
            }
        }
    }
}
