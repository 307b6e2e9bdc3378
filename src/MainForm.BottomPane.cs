/*
 * Dispatches clicks on the bottom-pane explorer-bar items of the main form to actions on the
 * measurement grid `ugMeasurementList`, chosen by the clicked item's key. Most cases follow one
 * pattern: check the current user's rights through `LoginUserManager`, then collect `CategoryID`
 * values from visible rows (usually only the selected ones). Next they open a modal dialog and,
 * only when that dialog reports `UIStatus.Completted`, refresh the measurement views, alarm state,
 * survey-list trees or the database tree. The static `NodeBusinessLogic.TreeNodes` lookup, indexed
 * by integer category ID, is shared state that several cases read to reach a category's sensor or
 * parent. Any exception raised inside the handler is caught once at the end and reported through
 * `DisplayException`.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;

using UltraWave_Suite.Alarm;
using UltraWave_Suite.Node;
using UltraWave_Suite.DomainGraphs;
using UltraWave_Suite.Login;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.SurveyList;
using UltraWave_Suite.Views.TreeView;
using UltraWave_Suite.MeasurementParameter;

using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;

namespace UltraWave_Suite
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Runs once per item click and builds a fresh ID list for each click, so nothing carries
        /// over between clicks. An item key that matches no case falls through the switch and does
        /// nothing, with no message.
        /// </summary>
        private void ueBottomPaneGroup_ItemClick(object sender, ItemEventArgs e)
        {
            try
            {
                // Every case is blocked while the main tree has no active node. Several cases
                // later parse `ActiveNode.Key` as the database ID, and this guard ensures there is
                // a node to read it from.
                if (utMainTree.ActiveNode == null) return;

                // Holds IDs as strings taken from grid cells, or parent IDs in the two GARRALIA170
                // cases. Cases convert them back with `Convert.ToInt32` when calling business
                // logic, so a non-numeric cell value throws and ends up in the catch block.
                List<string> _categoryIDList = new List<string>();
                string keyItem = e.Item.Key;

                switch (keyItem)
                {
                    case "kFilter"://filter
                        // Filtering needs only Read rights. It just reveals the filter panel and
                        // moves the keyboard focus into its text box, without touching any data.
                        if (LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Read))
                        {
                            pDavFilter.Visible = true;
                            txtDavFilter.Focus();
                        }
                        break;
                    case "kParameters"://Mesurement Parameter
                        // Changing measurement parameters needs Write rights. The dialog is modal,
                        // and the measurement list is reloaded only when it closes with status
                        // `Completted`, so a cancelled dialog leaves the grid as it was.
                        if (LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Write))
                        {
                            frmMesParameter _frmMesParameter = new frmMesParameter();
                            _frmMesParameter.ShowDialog();
                            if (_frmMesParameter.CurrentStatus == BLShared.UIStatus.Completted)
                            {
                                LoadMeasurements();
                            }
                        }
                        break;
                    case "kPointsonAlarm":
                        if (LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Write))
                        {
                            // Unlike the other cases, this loop takes every visible row whether or
                            // not it is selected. A grid of 10 rows with 3 hidden by a filter
                            // therefore passes 7 IDs to the alarm form.
                            for (int i = 0; i < ugMeasurementList.Rows.Count; i++)
                            {
                                if (!ugMeasurementList.Rows[i].Hidden)
                                {
                                    // IDs are added in grid row order, and duplicates are not
                                    // removed here.
                                    _categoryIDList.Add(ugMeasurementList.Rows[i].Cells["CategoryID"].Value.ToString());
                                }
                            }
                            // When no row is visible, this case ends without opening a form and
                            // without showing any message.
                            if (_categoryIDList.Count > 0)
                            {
                                // The category alarm form receives the collected IDs as an array
                                // together with this main form.
                                frmCategoryAlarm _frmAlarm = new frmCategoryAlarm(_categoryIDList.ToArray(), this);
                                _frmAlarm.ShowDialog();
                            }
                        }
                        break;
                    case "kAttachwithExisting":
                        if (LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Write))
                        {
                            // Only rows that are both visible and selected count, so a selected
                            // row that the current filter hides is left out.
                            for (int i = 0; i < ugMeasurementList.Rows.Count; i++)
                            {
                                if (!ugMeasurementList.Rows[i].Hidden)
                                {
                                    if (ugMeasurementList.Rows[i].Selected)
                                    {
                                        _categoryIDList.Add(ugMeasurementList.Rows[i].Cells["CategoryID"].Value.ToString());
                                    }
                                }
                            }
                            if (_categoryIDList.Count > 0)
                            {
                                NodeBusinessLogic _NodeBusinessLogic = new NodeBusinessLogic();
                                // The alarm dialog is reached only when
                                // `CategoriesAttachWithSameSensor` returns true for the whole set.
                                // When it returns false, the case ends with no dialog and no
                                // message.
                                if (_NodeBusinessLogic.CategoriesAttachWithSameSensor(_categoryIDList.ToArray()) == true)
                                {
                                    bool _IsConUnit = false;
                                    // Looks up each collected category in `TreeNodes` and checks
                                    // its sensor's `IsExtended` flag. The first category with the
                                    // flag set stops the scan, because one such category is enough
                                    // to block the attach.
                                    for (int i = 0; i < _categoryIDList.Count; i++)
                                    {
                                        if ((NodeBusinessLogic.TreeNodes[Convert.ToInt32(_categoryIDList[i])] as CategoryView).CategorySensor.IsExtended == true)
                                        {
                                            _IsConUnit = true;
                                            break;
                                        }
                                    }
                                    if (_IsConUnit == true)
                                    {
                                        string msg1 = _ResManager.GetString("String1", BLShared.CurrentUICulture);
                                        string cap1 = _ResManager.GetString("String2", BLShared.CurrentUICulture);
                                        MessageBox.Show(msg1, cap1, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        // This `break` leaves the whole switch, not just the `if`.
                                        // So when any sensor is extended, the user sees the
                                        // warning and no alarm dialog opens.
                                        break;
                                    }
                                    // The database ID is read from the active tree node before the
                                    // dialog opens, so the tree can be redrawn for that same
                                    // database after the dialog closes.
                                    int _databaseID = Convert.ToInt32(utMainTree.ActiveNode.Key);
                                    // The same `frmAlarm` class serves both attach cases. The
                                    // `AttachAlarm` mode here and `AttachWithNew` in
                                    // `kAttachwithNew` are the only difference between them.
                                    frmAlarm _frmAlarm = new frmAlarm(_categoryIDList.ToArray(), AlarmBusinessLogic.AlarmUIModes.AttachAlarm);
                                    _frmAlarm.ShowDialog();
                                    if (_frmAlarm.CurrentStatus == BLShared.UIStatus.Completted)
                                    {
                                        // For each category, three refreshes run in a fixed order:
                                        // measurement views, alarm level, then the node's alarm.
                                        // The tree is redrawn once afterwards for the whole batch
                                        // rather than once per category.
                                        for (int i = 0; i < _categoryIDList.Count; i++)
                                        {
                                            MeasurementBusinessLogic.RefershMeasurementViews(Convert.ToInt32(_categoryIDList[i]));
                                            MeasurementBusinessLogic.RefreshAlarmLevel(Convert.ToInt32(_categoryIDList[i]));
                                            NodeBusinessLogic.RefreshAlarm(Convert.ToInt32(_categoryIDList[i]));
                                        }
                                        // Redraws the tree for the database ID captured before the
                                        // dialog opened.
                                        DisplayDefaultDatabaseTree(_databaseID, false);
                                    }
                                }
                            }
                            else
                            {
                                // Reached when rows exist but none is both visible and selected.
                                // The user gets a warning instead of an empty dialog.
                                string msg = _ResManager.GetString("z_msgnomeasureselect", BLShared.CurrentUICulture);
                                string cap = _ResManager.GetString("z_capnomeasureselect", BLShared.CurrentUICulture);
                                MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        break;
                    // Follows `kAttachwithExisting` step for step: same row collection,
                    // same-sensor check, `IsExtended` guard, refresh loop and tree redraw.
                    case "kAttachwithNew":
                        if (LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Write))
                        {
                            for (int i = 0; i < ugMeasurementList.Rows.Count; i++)
                            {
                                if (!ugMeasurementList.Rows[i].Hidden)
                                {
                                    if (ugMeasurementList.Rows[i].Selected)
                                    {
                                        _categoryIDList.Add(ugMeasurementList.Rows[i].Cells["CategoryID"].Value.ToString());
                                    }
                                }
                            }
                            if (_categoryIDList.Count > 0)
                            {
                                NodeBusinessLogic _NodeBusinessLogic = new NodeBusinessLogic();
                                if (_NodeBusinessLogic.CategoriesAttachWithSameSensor(_categoryIDList.ToArray()) == true)
                                {
                                    bool _IsConUnit = false;
                                    for (int i = 0; i < _categoryIDList.Count; i++)
                                    {
                                        if ((NodeBusinessLogic.TreeNodes[Convert.ToInt32(_categoryIDList[i])] as CategoryView).CategorySensor.IsExtended == true)
                                        {
                                            _IsConUnit = true;
                                            break;
                                        }
                                    }
                                    if (_IsConUnit == true)
                                    {
                                        string msg1 = _ResManager.GetString("String1", BLShared.CurrentUICulture);
                                        string cap1 = _ResManager.GetString("String2", BLShared.CurrentUICulture);
                                        MessageBox.Show(msg1, cap1, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        break;
                                    }
                                    int _databaseID = Convert.ToInt32(utMainTree.ActiveNode.Key);
                                    // `AttachWithNew` mode is the only point where this case
                                    // differs from `kAttachwithExisting`.
                                    frmAlarm _frmAlarm = new frmAlarm(_categoryIDList.ToArray(), AlarmBusinessLogic.AlarmUIModes.AttachWithNew);
                                    _frmAlarm.ShowDialog();
                                    if (_frmAlarm.CurrentStatus == BLShared.UIStatus.Completted)
                                    {
                                        for (int i = 0; i < _categoryIDList.Count; i++)
                                        {
                                            MeasurementBusinessLogic.RefershMeasurementViews(Convert.ToInt32(_categoryIDList[i]));
                                            MeasurementBusinessLogic.RefreshAlarmLevel(Convert.ToInt32(_categoryIDList[i]));
                                            NodeBusinessLogic.RefreshAlarm(Convert.ToInt32(_categoryIDList[i]));
                                        }
                                        DisplayDefaultDatabaseTree(_databaseID, false);
                                    }
                                }
                            }
                            else
                            {
                                string msg = _ResManager.GetString("z_msgnomeasureselect", BLShared.CurrentUICulture);
                                string cap = _ResManager.GetString("z_capnomeasureselect", BLShared.CurrentUICulture);
                                MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        break;
                    // Removes every alarm from each selected category, after the user confirms.
                    case "kDetachAll":
                        if (LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Write))
                        {
                            for (int i = 0; i < ugMeasurementList.Rows.Count; i++)
                            {
                                if (!ugMeasurementList.Rows[i].Hidden)
                                {
                                    if (ugMeasurementList.Rows[i].Selected)
                                    {
                                        _categoryIDList.Add(ugMeasurementList.Rows[i].Cells["CategoryID"].Value.ToString());
                                    }
                                }
                            }
                            // Unlike the attach cases, detaching does not check that the
                            // categories share a sensor or that any sensor is extended.
                            if (_categoryIDList.Count > 0)
                            {
                                NodeBusinessLogic _NodeBusinessLogic = new NodeBusinessLogic();
                                string msg = _ResManager.GetString("z_msgdetachalarms", BLShared.CurrentUICulture);
                                string cap = _ResManager.GetString("z_capdetachalarms", BLShared.CurrentUICulture);
                                // Answering No ends the case with no change. The database ID and
                                // the alarm business logic are created only after a Yes.
                                if (MessageBox.Show(msg, cap, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    int _databaseID = Convert.ToInt32(utMainTree.ActiveNode.Key);
                                    AlarmBusinessLogic AlarmBL = new AlarmBusinessLogic();
                                    for (int i = 0; i < _categoryIDList.Count; i++)
                                    {
                                        // Each category is detached on its own. The three
                                        // refreshes run only for categories where
                                        // `DetachAllAlarms` returns true, and a false result for
                                        // one category does not stop the loop for the rest.
                                        if (AlarmBL.DetachAllAlarms(Convert.ToInt32(_categoryIDList[i])) == true)
                                        {
                                            MeasurementBusinessLogic.RefershMeasurementViews(Convert.ToInt32(_categoryIDList[i]));
                                            MeasurementBusinessLogic.RefreshAlarmLevel(Convert.ToInt32(_categoryIDList[i]));
                                            NodeBusinessLogic.RefreshAlarm(Convert.ToInt32(_categoryIDList[i]));
                                        }
                                    }
                                    // The tree is redrawn once after the loop, even when every
                                    // detach returned false.
                                    DisplayDefaultDatabaseTree(_databaseID, false);
                                }
                            }
                            else
                            {
                                string msg = _ResManager.GetString("z_msgnomeasureselect", BLShared.CurrentUICulture);
                                string cap = _ResManager.GetString("z_capnomeasureselect", BLShared.CurrentUICulture);
                                MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        break;
                    // Adds the selected categories to an existing GARRALIA270 survey list. It
                    // needs a current database, and without one the case ends with no message.
                    case "kAttachwithExistingList":
                        if (LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Write))
                        {
                            // The database check comes before the rows are scanned, so with no
                            // current database even the "no measurement selected" warning is
                            // skipped.
                            if (BLShared.CurrentDatabaseID == null) break;

                            for (int i = 0; i < ugMeasurementList.Rows.Count; i++)
                            {
                                if (!ugMeasurementList.Rows[i].Hidden)
                                {
                                    if (ugMeasurementList.Rows[i].Selected)
                                    {
                                        _categoryIDList.Add(ugMeasurementList.Rows[i].Cells["CategoryID"].Value.ToString());
                                    }
                                }
                            }
                            if (_categoryIDList.Count > 0)
                            {
                                // The list-picking form receives the survey-list type and the
                                // selected category IDs. Only the GARRALIA270 survey tree
                                // `utGARRALIA270` is refilled, and only when the form completes.
                                frmSurveyLists _frmSurveyListAttachAlarms = new frmSurveyLists(SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA270, _categoryIDList.ToArray());
                                _frmSurveyListAttachAlarms.ShowDialog();
                                if (_frmSurveyListAttachAlarms.CurrentStatus == BLShared.UIStatus.Completted)
                                    FillSurveyList(utGARRALIA270);
                            }
                            else
                            {
                                string msg = _ResManager.GetString("z_msgnomeasureselect", BLShared.CurrentUICulture);
                                string cap = _ResManager.GetString("z_capnomeasureselect", BLShared.CurrentUICulture);
                                MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        break;
                    // Adds to an existing GARRALIA170 survey list. Unlike the GARRALIA270 cases,
                    // the IDs sent are the parents of the selected categories, not the categories
                    // themselves.
                    case "k170AddExistingSurvey":
                        if (LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Write))
                        {
                            // As in the other survey-list cases, having no current database ends
                            // the case silently.
                            if (BLShared.CurrentDatabaseID == null) break;

                            for (int i = 0; i < ugMeasurementList.Rows.Count; i++)
                            {
                                if (!ugMeasurementList.Rows[i].Hidden)
                                {
                                    if (ugMeasurementList.Rows[i].Selected)
                                    {
                                        // Each selected row's `CategoryID` is looked up in
                                        // `TreeNodes`. The `as` cast yields null for entries that
                                        // are not a `CategoryView`, and such rows are skipped by
                                        // the next check.
                                        CategoryView _CategoryView = NodeBusinessLogic.TreeNodes[Convert.ToInt32(ugMeasurementList.Rows[i].Cells["CategoryID"].Value.ToString())] as CategoryView;
                                        if (_CategoryView != null)
                                        {
                                            // `IndexOf` keeps each parent ID only once. Three
                                            // selected categories with parents 5, 5 and 8 give the
                                            // list ["5", "8"].
                                            if (_categoryIDList.IndexOf(_CategoryView.ParentID.ToString()) < 0)
                                            {
                                                _categoryIDList.Add(_CategoryView.ParentID.ToString());
                                            }
                                        }
                                    }
                                }
                            }
                            // When every selected row fails the `CategoryView` lookup, the list
                            // stays empty and the "no measurement selected" warning appears even
                            // though rows were selected.
                            if (_categoryIDList.Count > 0)
                            {
                                // The GARRALIA170 list type is passed here, and only the
                                // `utGARRALIA170` tree is refilled on completion.
                                frmSurveyLists _frmSurveyListAttachAlarms = new frmSurveyLists(SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA170, _categoryIDList.ToArray());
                                _frmSurveyListAttachAlarms.ShowDialog();
                                if (_frmSurveyListAttachAlarms.CurrentStatus == BLShared.UIStatus.Completted)
                                    FillSurveyList(utGARRALIA170);
                            }
                            else
                            {
                                string msg = _ResManager.GetString("z_msgnomeasureselect", BLShared.CurrentUICulture);
                                string cap = _ResManager.GetString("z_capnomeasureselect", BLShared.CurrentUICulture);
                                MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        break;
                    // Creates a new GARRALIA270 list, then saves the selected categories into it
                    // using the ID of the list just saved by the dialog.
                    case "kAttachwithNewList":
                        if (LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Write))
                        {
                            if (BLShared.CurrentDatabaseID == null) break;

                            for (int i = 0; i < ugMeasurementList.Rows.Count; i++)
                            {
                                if (!ugMeasurementList.Rows[i].Hidden)
                                {
                                    if (ugMeasurementList.Rows[i].Selected)
                                    {
                                        _categoryIDList.Add(ugMeasurementList.Rows[i].Cells["CategoryID"].Value.ToString());
                                    }
                                }
                            }

                            if (_categoryIDList.Count > 0)
                            {
                                // Uses the single-list form, which creates a new list, unlike the
                                // `frmSurveyLists` picker used by the "existing" cases.
                                frmSurveyList _frmSurveyGARRALIA270SurveyList = new frmSurveyList(SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA270);
                                // The business-logic object is created before the dialog opens but
                                // is used only after the dialog closes, to save the items into the
                                // new list.
                                SurveyListBusinessLogic _SurveyListBL = new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA270);
                                _frmSurveyGARRALIA270SurveyList.ShowDialog();
                                // `&&` short-circuits, so items are saved only when the dialog
                                // completed. The new list's ID is read from `LastSavedListID` and
                                // converted to int. If the save returns false, no tree refill or
                                // menu rebuild follows, and no message is shown.
                                if (_frmSurveyGARRALIA270SurveyList.CurrentStatus == BLShared.UIStatus.Completted
                                    && _SurveyListBL.SaveSurveyListItemsForSurvey270(Convert.ToInt32(_frmSurveyGARRALIA270SurveyList.LastSavedListID), _categoryIDList.ToArray()))
                                {
                                    FillSurveyList(utGARRALIA270);
                                    // Rebuilt after a new list has been saved.
                                    LoadAndCreate_AddToListMeanu();
                                }
                            }
                            else
                            {
                                string msg = _ResManager.GetString("z_msgnomeasureselect", BLShared.CurrentUICulture);
                                string cap = _ResManager.GetString("z_capnomeasureselect", BLShared.CurrentUICulture);
                                MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        break;
                    // Same as kAttachwithNewList but for GARRALIA170, so parent IDs are collected
                    // and deduplicated as in k170AddExistingSurvey.
                    case "k170AddtoNewSurvey":
                        if (LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Write))
                        {
                            // Same silent exit as the other survey-list cases when no database is
                            // current.
                            if (BLShared.CurrentDatabaseID == null) break;

                            for (int i = 0; i < ugMeasurementList.Rows.Count; i++)
                            {
                                if (!ugMeasurementList.Rows[i].Hidden)
                                {
                                    if (ugMeasurementList.Rows[i].Selected)
                                    {
                                        // Same parent-ID lookup as in `k170AddExistingSurvey`. A
                                        // category whose tree entry is not a `CategoryView` adds
                                        // nothing.
                                        CategoryView _CategoryView = NodeBusinessLogic.TreeNodes[Convert.ToInt32(ugMeasurementList.Rows[i].Cells["CategoryID"].Value.ToString())] as CategoryView;
                                        if (_CategoryView != null)
                                        {
                                            if (_categoryIDList.IndexOf(_CategoryView.ParentID.ToString()) < 0)
                                            {
                                                _categoryIDList.Add(_CategoryView.ParentID.ToString());
                                            }
                                        }
                                    }
                                }
                            }

                            if (_categoryIDList.Count > 0)
                            {
                                // The variable name says 270, but the form and the business logic
                                // are both built for GARRALIA170.
                                frmSurveyList _frmSurveyGARRALIA270SurveyList = new frmSurveyList(SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA170);
                                // Built for GARRALIA170 so that the 170-specific save method below
                                // receives the parent IDs.
                                SurveyListBusinessLogic _SurveyListBL = new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA170);
                                _frmSurveyGARRALIA270SurveyList.ShowDialog();
                                // Saves the deduplicated parent IDs into the list just created.
                                // The tree refill and menu rebuild depend on both the dialog
                                // status and the save result.
                                if (_frmSurveyGARRALIA270SurveyList.CurrentStatus == BLShared.UIStatus.Completted
                                    && _SurveyListBL.SaveSurveyListItemsForSurvey170(Convert.ToInt32(_frmSurveyGARRALIA270SurveyList.LastSavedListID), _categoryIDList.ToArray()))
                                {
                                    FillSurveyList(utGARRALIA170);
                                    LoadAndCreate_AddToListMeanu();
                                }
                            }
                            else
                            {
                                string msg = _ResManager.GetString("z_msgnomeasureselect", BLShared.CurrentUICulture);
                                string cap = _ResManager.GetString("z_capnomeasureselect", BLShared.CurrentUICulture);
                                MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        break;
                    // Sets the measurement interval for every visible, selected category in one
                    // batch.
                    case "kSetInterval":
                        if (LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Write))
                        {
                            for (int i = 0; i < ugMeasurementList.Rows.Count; i++)
                            {
                                if (!ugMeasurementList.Rows[i].Hidden)
                                {
                                    if (ugMeasurementList.Rows[i].Selected)
                                    {
                                        _categoryIDList.Add(ugMeasurementList.Rows[i].Cells["CategoryID"].Value.ToString());
                                    }
                                }
                            }
                            if (_categoryIDList.Count > 0)
                            {
                                // The interval dialog is opened without any IDs. It only collects
                                // an interval value and a type, which are then applied to all
                                // collected categories.
                                frmCategoryIntervel _frmCategoryIntervel = new frmCategoryIntervel();
                                _frmCategoryIntervel.ShowDialog();
                                if (_frmCategoryIntervel.CurrentStatus == BLShared.UIStatus.Completted)
                                {
                                    NodeBusinessLogic _NodeBusinessLogic = new NodeBusinessLogic();
                                    // `CategoryIntervel` is converted to int and passed together
                                    // with `IntervelType` and the ID list as a `List`, not an
                                    // array, in a single call. No grid or tree refresh follows in
                                    // this handler.
                                    _NodeBusinessLogic.UpdateCategoryIntervels(Convert.ToInt32(_frmCategoryIntervel.CurrentCategoryDetail.CategoryIntervel), _frmCategoryIntervel.CurrentCategoryDetail.IntervelType, _categoryIDList);
                                }
                            }
                            else
                            {
                                string msg = _ResManager.GetString("z_msgnomeasureselect", BLShared.CurrentUICulture);
                                string cap = _ResManager.GetString("z_capnomeasureselect", BLShared.CurrentUICulture);
                                MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        break;
                    // Opens the basic trend graph for exactly one selected measurement row.
                    case "kBasicTrending":
                        {
                            if (utMainTree.ActiveNode == null) return;

                            if (LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Read))
                            {
                                // Graph cases act only when exactly one row is selected, and zero
                                // or several selected rows do nothing with no message.
                                // `Selected.Rows` is used directly here, so the `Hidden` check
                                // used by the list-building loops does not apply.
                                if (this.ugMeasurementList.Selected.Rows.Count == 1)
                                {
                                    // Passing `DomainGraphs.None` and `SpecialFFTFunction.None`
                                    // selects the plain trend view, as opposed to the time- and
                                    // frequency-domain cases below.
                                    LoadGraph(Convert.ToInt32(ugMeasurementList.Selected.Rows[0].Cells["CategoryID"].Value.ToString()), DomainGraphBusinessLogic.DomainGraphs.None, frmDynamicTrending.SpecialFFTFunction.None);
                                }
                            }

                            break;
                        }
                    // Opens the time-domain graph for exactly one selected row, with Read rights
                    // only.
                    case "kTimeDomain":
                        if (utMainTree.ActiveNode == null) return;

                        if (LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Read))
                        {
                            if (this.ugMeasurementList.Selected.Rows.Count == 1)
                            {
                                // Rows from the ExtMeasureViewList and
                                // AcceleroDynamicMeasureViewList bands also pass a MeasurementID,
                                // taken from the same selected row. Rows from other bands open the
                                // graph by category only.
                                if (this.ugMeasurementList.Selected.Rows[0].Band.Key == "ExtMeasureViewList" || this.ugMeasurementList.Selected.Rows[0].Band.Key == "AcceleroDynamicMeasureViewList")
                                {
                                    // This overload also receives the row's `MeasurementID`, so
                                    // these two bands require that cell to hold a numeric value.
                                    LoadGraph(Convert.ToInt32(this.ugMeasurementList.Selected.Rows[0].Cells["CategoryID"].Value.ToString()), Convert.ToInt32(this.ugMeasurementList.Selected.Rows[0].Cells["MeasurementID"].Value.ToString()), DomainGraphBusinessLogic.DomainGraphs.TimeDomain, frmDynamicTrending.SpecialFFTFunction.None);
                                }
                                else
                                {
                                    // This overload passes only the category, so the graph is
                                    // chosen from the category alone.
                                    LoadGraph(Convert.ToInt32(this.ugMeasurementList.Selected.Rows[0].Cells["CategoryID"].Value.ToString()), DomainGraphBusinessLogic.DomainGraphs.TimeDomain, frmDynamicTrending.SpecialFFTFunction.None);
                                }
                            }
                        }
                        break;
                    // Mirrors `kTimeDomain`, including the band-based choice of overload, but
                    // requests `DomainGraphs.FreqDomain`.
                    case "kFrequencyDomain":
                        if (utMainTree.ActiveNode == null) return;

                        if (LoginUserManager.AllowToProceed(BLShared.CurrentUser, LoginUserManager.UserRights.Read))
                        {
                            if (this.ugMeasurementList.Selected.Rows.Count == 1)
                            {
                                if (this.ugMeasurementList.Selected.Rows[0].Band.Key == "ExtMeasureViewList" || this.ugMeasurementList.Selected.Rows[0].Band.Key == "AcceleroDynamicMeasureViewList")
                                {
                                    LoadGraph(Convert.ToInt32(this.ugMeasurementList.Selected.Rows[0].Cells["CategoryID"].Value.ToString()), Convert.ToInt32(this.ugMeasurementList.Selected.Rows[0].Cells["MeasurementID"].Value.ToString()), DomainGraphBusinessLogic.DomainGraphs.FreqDomain, frmDynamicTrending.SpecialFFTFunction.None);
                                }
                                else
                                {
                                    LoadGraph(Convert.ToInt32(this.ugMeasurementList.Selected.Rows[0].Cells["CategoryID"].Value.ToString()), DomainGraphBusinessLogic.DomainGraphs.FreqDomain, frmDynamicTrending.SpecialFFTFunction.None);
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ee)
            {
                // Every exception from any case ends here, including failed ID conversions and
                // failures inside a refresh loop. Work already done before the exception is not
                // undone: if the third category's refresh throws, the first two stay refreshed and
                // the tree is not redrawn.
                DisplayException(ee, "ueBottomPaneGroup_ItemClick(object sender, ItemEventArgs e)");
            }
        }
    }
}
