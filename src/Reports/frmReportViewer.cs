using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.Windows.Forms;

namespace UltraWave_Suite.Reports
{
    /// <summary>
    /// The window a report is shown in: the callers set ReportViewer.ReportSource to the report
    /// document and show the window.
    /// </summary>
    public class frmReportViewer : Form
    {
        private readonly CrystalReportViewer _ReportViewer = new CrystalReportViewer();

        public frmReportViewer()
        {
            _ReportViewer.Dock = DockStyle.Fill;
            Controls.Add(_ReportViewer);
            Text = "Report";
            ClientSize = new Size(900, 600);
            StartPosition = FormStartPosition.CenterScreen;
            ShowIcon = false;
        }

        public CrystalReportViewer ReportViewer
        {
            get { return _ReportViewer; }
        }
    }
}
