using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using Bramero.Tools.Interfaces;

namespace Bramero.Crystal.Reports.Forms
{
    /// <summary>
    /// Okno podglądu raportu. Konstruktor wczytuje szablon raportu, podłącza bazę lub plik XML
    /// i ustawia parametry (ReportObject); gdy raport ma CanShowForm, pokazuje go w przeglądarce.
    /// </summary>
    public class frmViever : Form
    {
        public ReportDocument ReportObject = new ReportDocument();

        public frmViever(IARxReport vReport)
        {
            Report vRpt = (Report)vReport;
            ReportObject.Load(vRpt.FilePath);
            vRpt.SetDatabaseConnection(ref ReportObject);
            vRpt.SetParameters(ref ReportObject);
            if (vRpt.CanShowForm)
            {
                Text = vRpt.FilePath;
                Controls.Add(new CrystalReportViewer { Dock = DockStyle.Fill, ReportSource = ReportObject });
            }
        }
    }
}
