// Plain stand-in for Crystal Reports (CrystalDecisions.CrystalReports.Engine), written for this project.
// Crystal Reports is a renderer and is not rebuilt here: a report document only keeps what the code
// gives it (data source, parameter values, subreports) so that CrystalReportViewer can show it.
using System;
using System.Collections;
using System.Collections.Generic;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    /// <summary>
    /// A report: its data source, its parameter values and its subreports. A report class of the
    /// project subclasses it and may name its parameters (DefineParameters) and subreports
    /// (AddSubreport); a parameter name the definition does not hold is then refused.
    /// </summary>
    public class ReportDocument
    {
        private readonly List<ParameterField> _ParameterFields = new List<ParameterField>();
        private readonly Subreports _Subreports = new Subreports();
        private bool _ParametersDefined;
        private string _Name;
        private object _DataSource;

        public ReportDocument()
        {
            _Name = GetType().Name;
        }

        /// <summary>The report's name; a subreport is found by it. Defaults to the class name.</summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value ?? string.Empty; }
        }

        /// <summary>The list SetDataSource was given last, or null.</summary>
        public object DataSource
        {
            get { return _DataSource; }
        }

        public Subreports Subreports
        {
            get { return _Subreports; }
        }

        /// <summary>The parameters in the order they were defined or first set.</summary>
        public IList<ParameterField> ParameterFields
        {
            get { return _ParameterFields.AsReadOnly(); }
        }

        public void SetDataSource(IEnumerable enumerable)
        {
            if (enumerable == null) throw new ArgumentNullException("enumerable");
            _DataSource = enumerable;
        }

        public void SetParameterValue(string name, object val)
        {
            ParameterField field = FindParameter(name);
            if (field == null)
            {
                if (_ParametersDefined)
                {
                    throw new ArgumentException(string.Format("The report {0} has no parameter named '{1}'.", _Name, name), "name");
                }
                field = new ParameterField(name);
                _ParameterFields.Add(field);
            }
            field.Value = val;
        }

        /// <summary>Sets a parameter of the subreport with that name.</summary>
        public void SetParameterValue(string name, object val, string subreport)
        {
            _Subreports[subreport].SetParameterValue(name, val);
        }

        /// <summary>Names the parameters of the report; only these may then be set.</summary>
        protected void DefineParameters(params string[] names)
        {
            _ParametersDefined = true;
            foreach (string name in names)
            {
                if (FindParameter(name) == null)
                {
                    _ParameterFields.Add(new ParameterField(name));
                }
            }
        }

        /// <summary>Adds a subreport, found later under its Name.</summary>
        protected void AddSubreport(ReportDocument subreport)
        {
            if (subreport == null) throw new ArgumentNullException("subreport");
            _Subreports.Add(subreport);
        }

        private ParameterField FindParameter(string name)
        {
            if (name == null) throw new ArgumentNullException("name");
            foreach (ParameterField field in _ParameterFields)
            {
                if (string.Equals(field.Name, name, StringComparison.Ordinal))
                {
                    return field;
                }
            }
            return null;
        }
    }

    /// <summary>The subreports of a report, by name.</summary>
    public sealed class Subreports : IEnumerable<ReportDocument>
    {
        private readonly List<ReportDocument> _Items = new List<ReportDocument>();

        internal Subreports()
        {
        }

        public ReportDocument this[string name]
        {
            get
            {
                foreach (ReportDocument item in _Items)
                {
                    if (string.Equals(item.Name, name, StringComparison.Ordinal))
                    {
                        return item;
                    }
                }
                throw new ArgumentException(string.Format("The report has no subreport named '{0}'.", name), "name");
            }
        }

        internal void Add(ReportDocument subreport)
        {
            _Items.Add(subreport);
        }

        public IEnumerator<ReportDocument> GetEnumerator()
        {
            return _Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Items.GetEnumerator();
        }
    }
}
