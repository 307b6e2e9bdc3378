using System.Collections.Generic;

namespace UltraWave_Suite.Node
{
    // The node model's links to survey lists (kept with a backup of the database).

    public partial class DatabaseNode
    {
        private List<SurveyList.SurveyList> _SDT170Surveys = new List<SurveyList.SurveyList>();
        private List<SurveyList.SurveyList> _SDT270Surveys = new List<SurveyList.SurveyList>();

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
    }
}
