// Plain stand-in for Crystal Reports (CrystalDecisions.Shared), written for this project.
// One parameter of a stand-in ReportDocument: its name and the value the code set.
// (MainForm.cs also imports this namespace.)
namespace CrystalDecisions.Shared
{
    public sealed class ParameterField
    {
        private readonly string _Name;
        private object _Value;
        private bool _HasValue;

        public ParameterField(string name)
        {
            _Name = name;
        }

        public string Name
        {
            get { return _Name; }
        }

        /// <summary>The value last set, or null.</summary>
        public object Value
        {
            get { return _Value; }
            internal set
            {
                _Value = value;
                _HasValue = true;
            }
        }

        /// <summary>False while the report defines the parameter but the code has not set it.</summary>
        public bool HasValue
        {
            get { return _HasValue; }
        }
    }
}
