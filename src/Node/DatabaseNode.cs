using System;
using System.Collections.Generic;
using UltraWave_Suite.SystemImage;

namespace UltraWave_Suite.Node
{
    /// <summary>
    /// A database: the top node of a tree (node_key 0), with its icon, operators, greases and
    /// survey lists when loaded for a backup.
    /// </summary>
    [Serializable]
    public class DatabaseNode : NodeBase
    {
        public new static string className = "DatabaseNode";

        private List<SurveyList.SurveyList> _SDT170Surveys = new List<SurveyList.SurveyList>();
        private List<SurveyList.SurveyList> _SDT270Surveys = new List<SurveyList.SurveyList>();

        /// <summary>
        /// The grease half-stroke setting stored with a backup.
        /// </summary>
        public string AmountGreaseHalfStroke { get; set; }

        public SysImage DatabaseIcon { get; set; }
        public List<Operator.Operator> Operators { get; set; }
        public List<Grease.Grease> GreaseList { get; set; }

        public List<SurveyList.SurveyList> SDT170Surveys
        {
            get { return _SDT170Surveys; }
            set { _SDT170Surveys = value ?? new List<SurveyList.SurveyList>(); }
        }

        public List<SurveyList.SurveyList> SDT270Surveys
        {
            get { return _SDT270Surveys; }
            set { _SDT270Surveys = value ?? new List<SurveyList.SurveyList>(); }
        }

        public DatabaseNode()
        {
            TreeNodeType = NodeBusinessLogic.TreeNodeTypes.Database;
        }
    }
}
