// Plain stand-in for Crystal Reports (CrystalDecisions.Windows.Forms), written for this project.
// The viewer does not lay out a report: it shows the report's parameter values as plain text and
// the data rows of the report and of each subreport in a grid, one tab per data source.
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : UserControl
    {
        private readonly SplitContainer _Split;
        private readonly TextBox _ParameterText;
        private readonly TabControl _DataTabs;
        private object _ReportSource;

        public CrystalReportViewer()
        {
            _ParameterText = new TextBox();
            _ParameterText.Multiline = true;
            _ParameterText.ReadOnly = true;
            _ParameterText.WordWrap = false;
            _ParameterText.ScrollBars = ScrollBars.Both;
            _ParameterText.Font = new Font(FontFamily.GenericMonospace, 9f);
            _ParameterText.Dock = DockStyle.Fill;

            _DataTabs = new TabControl();
            _DataTabs.Dock = DockStyle.Fill;
            _DataTabs.SelectedIndexChanged += DataTabs_SelectedIndexChanged;

            _Split = new SplitContainer();
            _Split.Orientation = Orientation.Horizontal;
            _Split.Dock = DockStyle.Fill;
            _Split.Panel1.Controls.Add(_ParameterText);
            _Split.Panel2.Controls.Add(_DataTabs);

            Controls.Add(_Split);
            Size = new Size(600, 400);
        }

        /// <summary>The report shown: a ReportDocument, or null to show nothing.</summary>
        public object ReportSource
        {
            get { return _ReportSource; }
            set
            {
                _ReportSource = value;
                // Only a ReportDocument is shown; a string, which Crystal's viewer takes as the
                // path of a report file to load, or any other value, leaves this viewer empty.
                ShowReport(value as ReportDocument);
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int wanted = Math.Max(60, Height / 3);
            if (_Split.Height > wanted + _Split.Panel2MinSize && _Split.SplitterDistance != wanted)
            {
                _Split.SplitterDistance = wanted;
            }
        }

        private void ShowReport(ReportDocument report)
        {
            _DataTabs.TabPages.Clear();
            if (report == null)
            {
                _ParameterText.Text = string.Empty;
                return;
            }

            StringBuilder text = new StringBuilder();
            AppendReport(text, report, string.Empty);
            foreach (ReportDocument subreport in report.Subreports)
            {
                text.AppendLine();
                AppendReport(text, subreport, "Subreport ");
            }
            _ParameterText.Text = text.ToString();

            AddDataTabs(report);
            foreach (ReportDocument subreport in report.Subreports)
            {
                AddDataTabs(subreport);
            }
        }

        private static void AppendReport(StringBuilder text, ReportDocument report, string prefix)
        {
            text.Append(prefix).Append(report.Name).AppendLine();
            foreach (ParameterField field in report.ParameterFields)
            {
                string shown = field.HasValue ? Convert.ToString(field.Value) : "(not set)";
                text.Append("  ").Append(field.Name).Append(" = ").Append(shown).AppendLine();
            }
            text.Append("  ").Append(DescribeData(report.DataSource)).AppendLine();
        }

        private static string DescribeData(object source)
        {
            if (source == null) return "no data source";
            return "data: " + ToList((IEnumerable)source).Count + " rows";
        }

        private void AddDataTabs(ReportDocument report)
        {
            object source = report.DataSource;
            if (source == null) return;
            AddGrid(report.Name, ToList((IEnumerable)source));
        }

        private void AddGrid(string title, object rows)
        {
            DataGridView grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            grid.DataSource = rows;

            TabPage page = new TabPage(title);
            page.Controls.Add(grid);
            _DataTabs.TabPages.Add(page);
        }

        // A grid on a tab that was hidden when it was bound sizes its columns when the tab is shown.
        private void DataTabs_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabPage page = _DataTabs.SelectedTab;
            if (page != null && page.Controls.Count > 0)
            {
                ((DataGridView)page.Controls[0]).AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            }
        }

        // A grid binds an IList; any other sequence is copied into one.
        private static IList ToList(IEnumerable source)
        {
            IList list = source as IList;
            if (list != null) return list;
            ArrayList copy = new ArrayList();
            foreach (object item in source)
            {
                copy.Add(item);
            }
            return copy;
        }
    }
}
