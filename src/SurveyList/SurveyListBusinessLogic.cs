#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using UltraWave_Suite.Base_Classes;

#endregion

namespace UltraWave_Suite.SurveyList
{
    /// <summary>
    /// The survey lists of one instrument type: GARRALIA270 lists hold measurement points,
    /// GARRALIA170 lists hold the tree nodes above them. The data access object is made with the
    /// business object, so one made while the handheld's database is registered works on it.
    /// </summary>
    public partial class SurveyListBusinessLogic
    {
        #region Enums

        /// <summary>
        /// The instrument type of the lists. Each type has two names, one value.
        /// </summary>
        public enum SurveyListTypes
        {
            Survey_SDT170 = 0,
            Survey_GARRALIA170 = 0,
            Survey_SDT270 = 1,
            Survey_GARRALIA270 = 1
        }

        #endregion

        #region Internal Objects

        /// <summary>
        /// The longest list name the tables (the handheld's too) hold.
        /// </summary>
        public const int MaxListNameLength = 50;

        private SurveyListTypes _SurveyType;
        private SurverListDataAccess _DataAccess;

        #endregion

        public SurveyListBusinessLogic(SurveyListTypes SurveyType)
        {
            _SurveyType = SurveyType;
            if (SurveyType == SurveyListTypes.Survey_SDT170)
            {
                _DataAccess = new SurveyList170DataAccess();
            }
            else
            {
                _DataAccess = new SurveyList270DataAccess();
            }
        }


        /// <summary>
        /// Creates the survey-list tables of both types (after the tree tables).
        /// </summary>
        public static bool CreateSurveyListObjects()
        {
            try
            {
                return new SurveyList170DataAccess().CreateSurveyListObjects()
                    && new SurveyList270DataAccess().CreateSurveyListObjects()
                    && new SDT170Log.SDT170LogBusinessLogic().CreateLogObjects();
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SurveyListBusinessLogic", "CreateSurveyListObjects()");
            }
        }

        #region Retrieve

        /// <summary>
        /// The lists of the current database, without items; none when no database is open.
        /// </summary>
        public List<SurveyList> RetrieveSurveyLists()
        {
            try
            {
                if (BLShared.CurrentDatabaseID == null)
                {
                    return new List<SurveyList>();
                }
                return _DataAccess.RetrieveSurveyLists(Convert.ToInt32(BLShared.CurrentDatabaseID));
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SurveyListBusinessLogic", "RetrieveSurveyLists()");
            }
        }

        public List<SurveyList> RetrieveSurveyLists(string[] ListIDs)
        {
            try
            {
                return _DataAccess.RetrieveSurveyLists(ListIDs);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SurveyListBusinessLogic", "RetrieveSurveyLists(string[] ListIDs)");
            }
        }

        public List<SurveyListItem> RetrieveSurveyListItems(int ListID)
        {
            try
            {
                return _DataAccess.RetrieveSurveyListItems(ListID);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SurveyListBusinessLogic", "RetrieveSurveyListItems(int ListID)");
            }
        }

        /// <summary>
        /// The items, of any list of this type, that stand for one of the nodes.
        /// </summary>
        public List<SurveyListItem> RetrieveSurveyListsItemsByNodeIDs(List<string> NodeIDs)
        {
            try
            {
                return _DataAccess.RetrieveSurveyListItemsByNodeIDs(NodeIDs);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SurveyListBusinessLogic", "RetrieveSurveyListsItemsByNodeIDs(List<string> NodeIDs)");
            }
        }

        /// <summary>
        /// The lists that hold one of the nodes.
        /// </summary>
        public List<SurveyList> RetrieveSurveyListsByItems(string[] NodeIDs)
        {
            try
            {
                return _DataAccess.RetrieveSurveyListsByItems(NodeIDs);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SurveyListBusinessLogic", "RetrieveSurveyListsByItems(string[] NodeIDs)");
            }
        }

        /// <summary>
        /// The lists of the current database with their items.
        /// </summary>
        public List<SurveyList> RetriveEntireSurveyList()
        {
            if (BLShared.CurrentDatabaseID == null)
            {
                return new List<SurveyList>();
            }
            return RetriveEntireSurveyList(Convert.ToInt32(BLShared.CurrentDatabaseID));
        }

        /// <summary>
        /// The lists of a database with their items.
        /// </summary>
        public List<SurveyList> RetriveEntireSurveyList(int DatabaseID)
        {
            try
            {
                return _DataAccess.RetrieveEntireSurvey(DatabaseID, true);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SurveyListBusinessLogic", "RetriveEntireSurveyList(int DatabaseID)");
            }
        }

        /// <summary>
        /// Whether the current database has a list of that name (case aside).
        /// </summary>
        public bool IsSurveyListNameExists(string ListName)
        {
            try
            {
                return BLShared.CurrentDatabaseID != null
                    && _DataAccess.RetrieveSurveyListID(Convert.ToInt32(BLShared.CurrentDatabaseID), ListName, null) != null;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SurveyListBusinessLogic", "IsSurveyListNameExists(string ListName)");
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Adds a new empty list to the current database and returns its ID.
        /// </summary>
        public int? SaveSurveyList(string ListName)
        {
            try
            {
                SurveyList List = new SurveyList();
                List.SurverListName = ListName;
                List.RootID = BLShared.CurrentDatabaseID;
                return _DataAccess.SaveSurveyList(List, null);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SurveyListBusinessLogic", "SaveSurveyList(string ListName)");
            }
        }

        /// <summary>
        /// Adds measurement points (category IDs) to a GARRALIA270 list.
        /// </summary>
        public bool SaveSurveyListItemsForSurvey270(int ListID, string[] CategoryIDs)
        {
            try
            {
                return new SurveyList270DataAccess().SaveSurveyListItems(ListID, CategoryIDs, null);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SurveyListBusinessLogic", "SaveSurveyListItemsForSurvey270(int ListID, string[] CategoryIDs)");
            }
        }

        /// <summary>
        /// Adds tree nodes (the points' parents) to a GARRALIA170 list.
        /// </summary>
        public bool SaveSurveyListItemsForSurvey170(int ListID, string[] ParentIDs)
        {
            try
            {
                return new SurveyList170DataAccess().SaveSurveyListItems(ListID, ParentIDs, null);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SurveyListBusinessLogic", "SaveSurveyListItemsForSurvey170(int ListID, string[] ParentIDs)");
            }
        }

        /// <summary>
        /// Writes a whole list (the handheld's upload): a new list row of the same name and root,
        /// and its items in order.
        /// </summary>
        public bool SaveEntireSurveyList(SurveyList List)
        {
            try
            {
                int? ListID = _DataAccess.SaveSurveyList(List, null);
                string[] NodeIDs = List.SurveyListItems.ConvertAll(Item => Item.TreeNodeID.ToString()).ToArray();
                return _DataAccess.SaveSurveyListItems(Convert.ToInt32(ListID), NodeIDs, null);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SurveyListBusinessLogic", "SaveEntireSurveyList(SurveyList List)");
            }
        }

        /// <summary>
        /// Makes the names fit the tables: trimmed and cut to MaxListNameLength.
        /// </summary>
        public void ValidateSurveyName(List<SurveyList> Lists)
        {
            for (int i = 0; i < Lists.Count; i++)
            {
                string Name = (Lists[i].SurverListName ?? string.Empty).Trim();
                Lists[i].SurverListName = Name.Length > MaxListNameLength ? Name.Substring(0, MaxListNameLength) : Name;
            }
        }

        #endregion

        #region Restore

        /// <summary>
        /// Writes lists read from a backup or from the handheld, whose root and item node IDs are
        /// already those of this database, in the caller's transaction. A list of the same name in
        /// the same database gets the items it lacks (a backup restored into its own database, the
        /// lists uploaded to the handheld coming back with its data); any other list is added.
        /// </summary>
        public bool RestoreSurveyLists(List<SurveyList> Lists, IDbTransaction Trans, Statistics Counter, bool SaveAsNew)
        {
            try
            {
                for (int i = 0; i < Lists.Count; i++)
                {
                    int? ListID = _DataAccess.RetrieveSurveyListID(Convert.ToInt32(Lists[i].RootID), Lists[i].SurverListName, Trans);
                    if (ListID == null)
                    {
                        ListID = _DataAccess.SaveSurveyList(Lists[i], Trans);
                        if (Counter != null)
                        {
                            Counter.NewSurveys++;
                        }
                    }
                    string[] NodeIDs = Lists[i].SurveyListItems.ConvertAll(Item => Item.TreeNodeID.ToString()).ToArray();
                    _DataAccess.SaveSurveyListItems(Convert.ToInt32(ListID), NodeIDs, Trans);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SurveyListBusinessLogic", "RestoreSurveyLists(List<SurveyList> Lists, IDbTransaction Trans, Statistics Counter, bool SaveAsNew)");
            }
        }

        #endregion

        #region Delete

        public bool DeleteSurveyListItem(List<int> ItemIDs)
        {
            try
            {
                return _DataAccess.DeleteSurveyListItems(ItemIDs);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SurveyListBusinessLogic", "DeleteSurveyListItem(List<int> ItemIDs)");
            }
        }

        #endregion
    }
}
