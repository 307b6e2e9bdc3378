#region Using Directives

using System;
using System.Collections.Generic;

#endregion

namespace UltraWave_Suite.SurveyList
{
    /// <summary>
    /// A survey list of one database: a named, ordered list of points (GARRALIA270 lists hold
    /// measurement points, GARRALIA170 lists hold their parent tree nodes). The property names
    /// are the ones the callers and the backup files use.
    /// </summary>
    [Serializable]
    public class SurveyList
    {
        public int? SurverListID { get; set; }

        public string SurverListName { get; set; }

        /// <summary>
        /// The database (root node) the list belongs to.
        /// </summary>
        public int? RootID { get; set; }

        public List<SurveyListItem> SurveyListItems { get; set; }

        public SurveyList()
        {
            SurveyListItems = new List<SurveyListItem>();
        }

        public override string ToString()
        {
            return SurverListName;
        }
    }

    /// <summary>
    /// One point of a survey list.
    /// </summary>
    [Serializable]
    public class SurveyListItem
    {
        public int? SurveyListItemID { get; set; }

        public int? SurverListID { get; set; }

        public int? TreeNodeID { get; set; }

        /// <summary>
        /// The node's name as the list's instrument shows it (the 170 name for GARRALIA170 lists).
        /// </summary>
        public string TreeNodeName { get; set; }

        public override string ToString()
        {
            return TreeNodeName;
        }
    }
}
