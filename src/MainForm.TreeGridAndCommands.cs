/*
 * Keeps the main window's database tree, measurement grid, survey-list trees and saved layout in
 * step with the business-logic caches. Selecting or redrawing a tree node leads to
 * LoadMeasurements, which binds the grid to the points of the active node's categories and then
 * reapplies the text filter. Before the tree is redrawn or cleared, RememberExpandedNodes records
 * the open nodes in _ExpandedList, and AddTreeNode reopens them; the list is seeded from the
 * layout settings and written back when the form closes. Backup, restore, update and device
 * commands run through small menu handlers, and a restore clears and reloads the tree. The startup
 * update check runs on a worker thread and is coordinated through two ManualResetEvents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.DomainGraphs;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.Node;
using UltraWave_Suite.SurveyList;
using UltraWave_Suite.Views.TreeView;

namespace UltraWave_Suite
{
    /// <summary>
    /// The main window's fields and the methods that MainForm.cs and MainForm.BottomPane.cs call: the
    /// database tree, the measurement grid, the survey-list panes, the graphs, the layout, the
    /// start's update check and the menu handlers.
    /// </summary>
    public partial class MainForm : Form
    {
        #region Fields

        /// <summary>
        /// Localized message texts; every lookup in this class passes BLShared.CurrentUICulture.
        /// </summary>
        private ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.MainStrings", Assembly.GetExecutingAssembly());
        /// <summary>
        /// Keys, which are node IDs as strings, of tree nodes to show expanded. It is kept across
        /// redraws because the tree is rebuilt from scratch. RememberExpandedNodes updates it and
        /// AddTreeNode reads it.
        /// </summary>
        private List<string> _ExpandedList = new List<string>();
        private Thread m_StartupCheckUpdatesThread = null;
        /// <summary>
        /// Starts unsignaled. CheckUASUpdate passes it to the update service call and tests it
        /// again before posting the popup.
        /// </summary>
        private ManualResetEvent stopThread_StartupCheckUpdates = new ManualResetEvent(false);
        /// <summary>
        /// Starts unsignaled. CheckUASUpdate sets it in its finally block on every exit path.
        /// </summary>
        private ManualResetEvent thread_StartupCheckUpdates_Stopped = new ManualResetEvent(false);

        #endregion

        #region Helpers

        /// <summary>
        /// Logs the whole exception text, including the stack trace, under the method name, but
        /// shows the user only the message.
        /// </summary>
        private void DisplayException(Exception ex, string functionName)
        {
            Log.Instance.LogMsg("MainForm." + functionName + ": " + ex, Log.Level.Error);
            MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Turns on double buffering of the control and of all its children.
        /// </summary>
        private void SetDoubleBuffered(Control control)
        {
            // DoubleBuffered is a protected property of Control, so reflection with NonPublic and
            // Instance is needed to set it from outside the control's own class.
            PropertyInfo property = typeof(Control).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);
            property.SetValue(control, true, null);
            // The recursion reaches every nested child, not only the direct children.
            foreach (Control child in control.Controls)
            {
                SetDoubleBuffered(child);
            }
        }

        #endregion

        #region Database tree

        /// <summary>
        /// Redraws the current database with rebuild and rescue on; does nothing while no database
        /// is current.
        /// </summary>
        private void DisplayDefaultDatabaseTree()
        {
            if (BLShared.CurrentDatabaseID != null)
            {
                DisplayDefaultDatabaseTree(BLShared.CurrentDatabaseID.Value, true, true);
            }
        }

        /// <summary>
        /// Same as the full overload with WithRescue set to true.
        /// </summary>
        private void DisplayDefaultDatabaseTree(int DatabaseID, bool Rebuild)
        {
            DisplayDefaultDatabaseTree(DatabaseID, Rebuild, true);
        }

        /// <summary>
        /// Shows the database's nodes from the node cache, expanded as before. Rebuild false keeps
        /// the selection and only redraws (after alarm changes); WithRescue also shows the rescue
        /// database.
        /// </summary>
        private void DisplayDefaultDatabaseTree(int DatabaseID, bool Rebuild, bool WithRescue)
        {
            // Any error is reported through DisplayException and not thrown to the caller.
            try
            {
                // The bottom pane's callers pass the active node's ID: its database is redrawn.
                if (!(NodeBusinessLogic.TreeNodes[DatabaseID] is DatabaseView) && BLShared.CurrentDatabaseID != null)
                {
                    // A missing cache entry also fails the DatabaseView test, so it falls back to
                    // the current database too. For example, a point ID redraws the current
                    // database.
                    DatabaseID = BLShared.CurrentDatabaseID.Value;
                }
                // Taken before the tree is torn down, so a redraw without rebuild can reselect the
                // same node by its key afterwards.
                string activeKey = utMainTree.ActiveNode != null ? utMainTree.ActiveNode.Key : null;
                // The expansion state must be recorded before the database node is removed, or its
                // open folders would be forgotten.
                RememberExpandedNodes(utMainTree.Nodes);

                utMainTree.BeginUpdate();
                // Keys are node IDs as strings, the scheme AddTreeNode uses. The old database node
                // is removed so the re-added one does not duplicate it.
                UltraTreeNode oldNode = utMainTree.GetNodeByKey(DatabaseID.ToString());
                if (oldNode != null)
                {
                    oldNode.Remove();
                }
                // AddTreeNode appends at the end and returns null if the cache has no view. The
                // node is moved to index 0 so the current database stays above the rescue
                // database.
                UltraTreeNode databaseNode = AddTreeNode(utMainTree.Nodes, DatabaseID);
                if (databaseNode != null)
                {
                    ((TreeView)utMainTree).Nodes.Remove(databaseNode);
                    ((TreeView)utMainTree).Nodes.Insert(0, databaseNode);
                }
                utMainTree.EndUpdate();

                // Another database (or the same one restored) has its own survey lists.
                if (Rebuild)
                {
                    // A rebuild also refreshes both survey trees and the add-to-list menu.
                    LoadUploadedSurveys();
                }

                // The rescue tree is added only once, until ClearEnvironment resets
                // IsRescueDBLoaded.
                if (WithRescue && !NodeBusinessLogic.IsRescueDBLoaded)
                {
                    LoadRescueTree(NodeBusinessLogic.TreeNodes, true, null);
                }

                // On a rebuild the database node is selected. Otherwise the previously active key
                // is used if that node still exists, and the database node is the fallback.
                UltraTreeNode active = (Rebuild ? null : utMainTree.GetNodeByKey(activeKey)) ?? databaseNode;
                if (active != null)
                {
                    utMainTree.ActiveNode = active;
                    // Reloads the grid for the node just made active.
                    LoadMeasurements();
                }
            }
            catch (Exception ex)
            {
                DisplayException(ex, "DisplayDefaultDatabaseTree(int DatabaseID, bool Rebuild, bool WithRescue)");
            }
        }

        /// <summary>
        /// Adds the cached node and its children, ordered, and colours points and folders by their
        /// alarm level.
        /// </summary>
        private UltraTreeNode AddTreeNode(TreeNodesCollection Parent, int NodeID)
        {
            // The as cast yields null for a missing or non-NodeBaseView cache entry; that node and
            // its whole subtree are skipped and null is returned.
            NodeBaseView view = NodeBusinessLogic.TreeNodes[NodeID] as NodeBaseView;
            if (view == null)
            {
                return null;
            }

            UltraTreeNode node = Parent.Add(NodeID.ToString(), view.NodeName);
            // Only categories and tree nodes carry an alarm level. Other views keep the default
            // colour, as do nodes whose level or level colour is null.
            Alarm.AlarmLevel level = null;
            if (view is CategoryView)
            {
                level = ((CategoryView)view).AlarmLevel;
            }
            else if (view is TreeNodeView)
            {
                level = ((TreeNodeView)view).AlarmLevel;
            }
            if (level != null && level.LevelColor != null)
            {
                node.ForeColor = level.LevelColor.Color;
            }

            // Child IDs with no cache view are dropped, and the rest are sorted by NodeOrder
            // before they are added.
            List<NodeBaseView> children = new List<NodeBaseView>();
            foreach (int childID in view.ChildNodes)
            {
                NodeBaseView child = NodeBusinessLogic.TreeNodes[childID] as NodeBaseView;
                if (child != null)
                {
                    children.Add(child);
                }
            }
            // Nullable.Compare puts a null order before any value, so orders null, 2, 1 come out
            // as null, 1, 2. List.Sort is not stable, so equal orders have no fixed relative
            // order.
            children.Sort(delegate(NodeBaseView a, NodeBaseView b) { return Nullable.Compare(a.NodeOrder, b.NodeOrder); });
            foreach (NodeBaseView child in children)
            {
                AddTreeNode(node.Nodes, child.NodeID.Value);
            }

            // Expansion is set after the children exist, so the node opens with its full subtree.
            if (_ExpandedList.Contains(node.Key))
            {
                node.Expanded = true;
            }
            return node;
        }

        /// <summary>
        /// Walks the whole tree. An expanded node is added to the list, and a collapsed node with
        /// children is removed. A collapsed leaf leaves its entry as it is, and keys of nodes not
        /// in the tree keep their state.
        /// </summary>
        private void RememberExpandedNodes(TreeNodesCollection Nodes)
        {
            foreach (UltraTreeNode node in Nodes)
            {
                if (node.Expanded && !_ExpandedList.Contains(node.Key))
                {
                    _ExpandedList.Add(node.Key);
                }
                else if (!node.Expanded && node.Nodes.Count > 0)
                {
                    _ExpandedList.Remove(node.Key);
                }
                RememberExpandedNodes(node.Nodes);
            }
        }

        /// <summary>
        /// Shows the rescue database below the current one: in full, or by putting back the node
        /// removed before a redraw.
        /// </summary>
        private void LoadRescueTree(Hashtable TreeNodes, bool FullReload, UltraTreeNode OldRescueNode)
        {
            try
            {
                // There is nothing to show without a rescue database, or when it is the current
                // one, which would duplicate the current tree.
                if (BLShared.RescueDatabaseID == null || BLShared.RescueDatabaseID == BLShared.CurrentDatabaseID)
                {
                    return;
                }
                // This path re-attaches an already built node without reading the cache. It goes
                // at the end, below the current database.
                if (!FullReload && OldRescueNode != null)
                {
                    ((TreeView)utMainTree).Nodes.Add(OldRescueNode);
                    return;
                }
                // The Hashtable indexer returns null for a missing key. In that case FillNodeList
                // is run for the rescue ID before AddTreeNode reads the cache; AddTreeNode returns
                // null if the entry is still missing.
                if (TreeNodes[BLShared.RescueDatabaseID.Value] == null)
                {
                    new NodeBusinessLogic().FillNodeList(BLShared.RescueDatabaseID.Value);
                }
                // Removes the previous rescue node, matched by its ID key, so the rebuilt one does
                // not duplicate it.
                UltraTreeNode oldNode = utMainTree.GetNodeByKey(BLShared.RescueDatabaseID.ToString());
                if (oldNode != null)
                {
                    oldNode.Remove();
                }
                AddTreeNode(utMainTree.Nodes, BLShared.RescueDatabaseID.Value);
                // This flag stops DisplayDefaultDatabaseTree from adding the rescue tree again on
                // each redraw.
                NodeBusinessLogic.IsRescueDBLoaded = true;
            }
            catch (Exception ex)
            {
                DisplayException(ex, "LoadRescueTree(Hashtable TreeNodes, bool FullReload, UltraTreeNode OldRescueNode)");
            }
        }

        private void utMainTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Every selection change rebinds the grid.
            LoadMeasurements();
        }

        #endregion

        #region Measurement grid

        /// <summary>
        /// Fills the grid with the measurement points below the active tree node.
        /// </summary>
        private void LoadMeasurements()
        {
            try
            {
                List<string> categoryIDs = new List<string>();
                // With no active node the ID array stays empty and is passed on as it is.
                if (utMainTree.ActiveNode != null)
                {
                    // Main-tree keys are numeric node IDs, so Convert.ToInt32 can parse the active
                    // key.
                    foreach (CategoryView category in NodeBusinessLogic.RetrieveCategories(Convert.ToInt32(utMainTree.ActiveNode.Key)))
                    {
                        categoryIDs.Add(category.NodeID.ToString());
                    }
                }
                // Rebinding replaces all rows, so the column headers are set again after each
                // binding.
                ugMeasurementList.SetDataBinding(MeasurementBusinessLogic.RetrieveMeasurementViews(categoryIDs.ToArray()), null);
                SetMeasurementGridColumnHeaders();
                // The new rows start visible, so the filter is reapplied to keep the current
                // filter text in effect.
                ApplyFilter();
            }
            catch (Exception ex)
            {
                DisplayException(ex, "LoadMeasurements()");
            }
        }

        /// <summary>
        /// Hides the grid's points in which no cell holds the filter text.
        /// </summary>
        private void ApplyFilter()
        {
            // A hidden filter panel means no filtering, even if the text box still holds text.
            string filter = pDavFilter.Visible ? txtDavFilter.Text.Trim() : string.Empty;
            foreach (UltraGridRow row in ugMeasurementList.Rows)
            {
                // An empty filter makes found true for every row, so all rows show.
                bool found = filter.Length == 0;
                foreach (UltraGridColumn column in row.Band.Columns)
                {
                    object value = row.Cells[column.Key].Value;
                    // Case-insensitive substring test, in the current culture, on each cell's
                    // ToString; the filter "bear" matches "Bearing 3". Once found is true, the ||
                    // skips the remaining cells. Null cells never match.
                    found = found || (value != null && value.ToString().IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0);
                }
                row.Hidden = !found;
            }
        }

        private void txtDavFilter_TextChanged(object sender, EventArgs e)
        {
            ApplyFilter();
        }

        private void txtDavFilter_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape empties and hides the filter panel, then reapplies the filter so every row is
            // shown again.
            if (e.KeyCode == Keys.Escape)
            {
                txtDavFilter.Text = string.Empty;
                pDavFilter.Visible = false;
                ApplyFilter();
            }
        }

        #endregion

        #region Clearing

        /// <summary>
        /// Forgets the cached measurement rows, so the next display reads them again.
        /// </summary>
        private void ClearVariables()
        {
            MeasurementBusinessLogic.ResetMeasurementViews();
        }

        /// <summary>
        /// Empties the tree and the grid.
        /// </summary>
        private void ClearEnvironment()
        {
            // Expansion is recorded before clearing, so the reloaded tree can reopen the same
            // nodes.
            RememberExpandedNodes(utMainTree.Nodes);
            utMainTree.Nodes.Clear();
            // The reset lets the next DisplayDefaultDatabaseTree add the rescue database again.
            NodeBusinessLogic.IsRescueDBLoaded = false;
            // Binding an empty BasicMeasureView list empties the grid.
            ugMeasurementList.SetDataBinding(new List<Views.Measurement.BasicMeasureView>(), null);
        }

        #endregion

        #region Layout

        private void SetLayoutVariables()
        {
            // A copy of the saved keys, so later edits do not touch the settings list until
            // closing.
            _ExpandedList = new List<string>(BLShared.LayoutSettings.ExpandedNodes);
            // The current database's root opens on its first display even if it was not saved as
            // expanded.
            if (BLShared.CurrentDatabaseID != null && !_ExpandedList.Contains(BLShared.CurrentDatabaseID.ToString()))
            {
                _ExpandedList.Add(BLShared.CurrentDatabaseID.ToString());
            }
        }

        private void ApplyLayoutSettings()
        {
            Base_Classes.LayoutSettings layout = BLShared.LayoutSettings;
            // Only positive saved distances are applied. A value of 0 leaves the splitter where it
            // is.
            if (layout.SplitMainDistance > 0) splitMain.SplitterDistance = layout.SplitMainDistance;
            if (layout.SplitTreesDistance > 0) splitTrees.SplitterDistance = layout.SplitTreesDistance;
            if (layout.SplitSurveysDistance > 0) splitSurveys.SplitterDistance = layout.SplitSurveysDistance;
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                StopThread_StartupCheckUpdates();
                // Captures the final expansion state before it is saved.
                RememberExpandedNodes(utMainTree.Nodes);
                if (BLShared.LayoutSettings != null)
                {
                    // Assigns the working list itself as the saved ExpandedNodes.
                    BLShared.LayoutSettings.ExpandedNodes = _ExpandedList;
                    BLShared.LayoutSettings.SplitMainDistance = splitMain.SplitterDistance;
                    BLShared.LayoutSettings.SplitTreesDistance = splitTrees.SplitterDistance;
                    BLShared.LayoutSettings.SplitSurveysDistance = splitSurveys.SplitterDistance;
                    BLShared.SaveLayoutSettings();
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, so closing goes on.
                Log.Instance.LogMsg("MainForm_FormClosing: " + ex.Message, Log.Level.Error);
            }
        }

        #endregion

        #region Survey lists

        private void LoadUploadedSurveys()
        {
            // Both survey trees and the add-to-list menu are refreshed together when the database
            // changes.
            FillSurveyList(utGARRALIA270);
            FillSurveyList(utGARRALIA170);
            LoadAndCreate_AddToListMeanu();
        }

        /// <summary>
        /// Public entry points that refresh one survey tree only.
        /// </summary>
        public void FillSurveyListGARRALIA270()
        {
            FillSurveyList(utGARRALIA270);
        }

        public void FillSurveyListGARRALIA170()
        {
            FillSurveyList(utGARRALIA170);
        }

        /// <summary>
        /// Shows the survey lists of the tree's instrument type, each with the paths of its points.
        /// </summary>
        private void FillSurveyList(UltraTree Tree)
        {
            try
            {
                // The list type follows from which tree is passed: utGARRALIA170 gets the 170
                // type, and any other tree gets the 270 type.
                SurveyListBusinessLogic.SurveyListTypes type = Tree == utGARRALIA170 ? SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA170 : SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA270;
                SurveyListBusinessLogic surveyBL = new SurveyListBusinessLogic(type);
                Tree.BeginUpdate();
                // The tree is emptied and fully rebuilt on each call.
                Tree.Nodes.Clear();
                foreach (SurveyList.SurveyList list in surveyBL.RetriveEntireSurveyList())
                {
                    UltraTreeNode listNode = Tree.Nodes.Add("L" + list.SurverListID, list.SurverListName);
                    foreach (SurveyListItem item in list.SurveyListItems)
                    {
                        // The item's stored name is used if present; otherwise the full path of
                        // its tree node is built from TreeNodeID.
                        string text = string.IsNullOrEmpty(item.TreeNodeName) ? NodeBusinessLogic.RetrieveFullPath(Convert.ToInt32(item.TreeNodeID), true) : item.TreeNodeName;
                        listNode.Nodes.Add("I" + item.SurveyListItemID, text);
                    }
                }
                Tree.EndUpdate();
            }
            catch (Exception ex)
            {
                DisplayException(ex, "FillSurveyList(UltraTree Tree)");
            }
        }

        /// <summary>
        /// Builds the grid's "add to survey" menu from the GARRALIA270 lists; an item adds the
        /// grid's selected points to its list.
        /// </summary>
        public void LoadAndCreate_AddToListMeanu()
        {
            try
            {
                // The menu is cleared first, so repeated calls do not duplicate entries.
                cntAddToGARRALIA270.DropDownItems.Clear();
                SurveyListBusinessLogic surveyBL = new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA270);
                foreach (SurveyList.SurveyList list in surveyBL.RetrieveSurveyLists())
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(list.SurverListName);
                    // The click handler reads the list ID back from the item's Tag.
                    item.Tag = list.SurverListID;
                    // Every list item shares one handler and is told apart by its Tag.
                    item.Click += new EventHandler(AddToSurveyList_Click);
                    cntAddToGARRALIA270.DropDownItems.Add(item);
                }
            }
            catch (Exception ex)
            {
                DisplayException(ex, "LoadAndCreate_AddToListMeanu()");
            }
        }

        private void AddToSurveyList_Click(object sender, EventArgs e)
        {
            try
            {
                // Write rights are needed; if they are denied the handler returns without changes.
                if (!Login.LoginUserManager.AllowToProceed(BLShared.CurrentUser, Login.LoginUserManager.UserRights.Write))
                {
                    return;
                }
                List<string> categoryIDs = new List<string>();
                foreach (UltraGridRow row in ugMeasurementList.Rows)
                {
                    // Only rows that are visible and selected count, so rows hidden by the filter
                    // are never added.
                    if (!row.Hidden && row.Selected)
                    {
                        categoryIDs.Add(row.Cells["CategoryID"].Value.ToString());
                    }
                }
                // With no selected point the user is warned and nothing is saved.
                if (categoryIDs.Count == 0)
                {
                    MessageBox.Show(_ResManager.GetString("z_msgnomeasureselect", BLShared.CurrentUICulture), _ResManager.GetString("z_capnomeasureselect", BLShared.CurrentUICulture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                SurveyListBusinessLogic surveyBL = new SurveyListBusinessLogic(SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA270);
                // The sender is the clicked menu item and its Tag is the target list ID. The
                // survey tree is refreshed only when the save returns true.
                if (surveyBL.SaveSurveyListItemsForSurvey270(Convert.ToInt32(((ToolStripMenuItem)sender).Tag), categoryIDs.ToArray()))
                {
                    FillSurveyList(utGARRALIA270);
                }
            }
            catch (Exception ex)
            {
                DisplayException(ex, "AddToSurveyList_Click(object sender, EventArgs e)");
            }
        }

        #endregion

        #region Graphs

        private void LoadGraph(int CategoryID, DomainGraphBusinessLogic.DomainGraphs Graph, frmDynamicTrending.SpecialFFTFunction FFTFunction)
        {
            // Opens the trending form modeless and owned by this window, with no measurement ID.
            new frmDynamicTrending(CategoryID, null, Graph, FFTFunction).Show(this);
        }

        private void LoadGraph(int CategoryID, int MeasurementID, DomainGraphBusinessLogic.DomainGraphs Graph, frmDynamicTrending.SpecialFFTFunction FFTFunction)
        {
            // Same as the overload above, but for one given measurement.
            new frmDynamicTrending(CategoryID, MeasurementID, Graph, FFTFunction).Show(this);
        }

        #endregion

        #region Update check and device

        /// <summary>
        /// The start's update check, on its own thread: a message from the update service is shown
        /// as the update notice, unless a stop was asked for first.
        /// </summary>
        private void CheckUASUpdate()
        {
            try
            {
                // The service call receives the stop event.
                string message = Device.Update.DeviceUpdate.CheckUASUpdate(stopThread_StartupCheckUpdates);
                // WaitOne(0) tests the stop event without blocking, so a stop asked for during the
                // call suppresses the popup.
                if (!string.IsNullOrEmpty(message) && !stopThread_StartupCheckUpdates.WaitOne(0))
                {
                    // BeginInvoke posts the popup to the UI thread without waiting, so the worker
                    // can finish at once.
                    BeginInvoke((MethodInvoker)delegate { ShowPopup(PopupTypes.UASupdate, message); });
                }
            }
            catch (ThreadAbortException)
            {
                // ResetAbort stops the abort from being raised again at the end of the catch, so
                // the thread ends through the finally block.
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                // Failures are only logged as warnings; the user sees nothing at startup.
                Log.Instance.LogMsg("Update check: " + ex.Message, Log.Level.Warning);
            }
            finally
            {
                // Set on every exit path, whether the check succeeded, failed or was aborted.
                thread_StartupCheckUpdates_Stopped.Set();
            }
        }

        private void ShowPopup(PopupTypes PopupType, string Message)
        {
            // Only the UASupdate type shows anything. The title is the menu text without "...", so
            // "Check for updates..." becomes "Check for updates".
            if (PopupType == PopupTypes.UASupdate)
            {
                MessageBox.Show(this, Message, checkForUpdatesToolStripMenuItem.Text.Replace("...", string.Empty), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // The manual check runs synchronously on the UI thread, with no stop event, under
                // a wait cursor.
                string message = Device.Update.DeviceUpdate.CheckUASUpdate(null);
                Cursor = Cursors.Default;
                // An empty result shows the localized no-update text instead.
                ShowPopup(PopupTypes.UASupdate, string.IsNullOrEmpty(message) ? _ResManager.GetString("z_msgnoupdate", BLShared.CurrentUICulture) : message);
            }
            catch (Exception ex)
            {
                // Restores the cursor that the failed check left as a wait cursor.
                Cursor = Cursors.Default;
                DisplayException(ex, "checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)");
            }
        }

        private void updateFirmwareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new Device.frmExport(true).ShowDialog(this);
        }

        private void mnuToGARRALIA270_Click(object sender, EventArgs e)
        {
            new Device.frmExport().ShowDialog(this);
        }

        private void CreateGARRALIA270KeyUploadForm(object sender, EventArgs e)
        {
            new Device.frmUploadKey().ShowDialog(this);
        }

        private void garraLia270SurveysToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new Listings.frmSurveys(SurveyListBusinessLogic.SurveyListTypes.Survey_GARRALIA270).ShowDialog(this);
        }

        #endregion

        #region Backup and restore

        /// <summary>
        /// Returns the chosen path, or an empty string on cancel; RunBackup then leaves it to
        /// ValidateData to decide.
        /// </summary>
        private string AskFile(FileDialog Dialog, string Filter)
        {
            Dialog.Filter = Filter;
            return Dialog.ShowDialog(this) == DialogResult.OK ? Dialog.FileName : string.Empty;
        }

        /// <summary>
        /// Filters are description|pattern pairs. DumpFilter has two entries, and its second
        /// matches every file.
        /// </summary>
        private const string XmlFilter = "XML (*.xml)|*.xml";
        private const string DumpFilter = "PostgreSQL (*.backup)|*.backup|*.*|*.*";

        private void treeStructureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CurrentDatabaseID.Value is read only when RunBackup invokes the delegate, after
            // RunBackup has checked that it is not null.
            RunBackup(delegate(BackupRestore.BacResBusinessLogic bacRes, string file) { bacRes.CreateTreeStructureBackup(BLShared.CurrentDatabaseID.Value, file); }, new SaveFileDialog(), XmlFilter, false);
        }

        private void toolStripMenuItem29_Click(object sender, EventArgs e)
        {
            // The MinValue to MaxValue range covers data of any date.
            RunBackup(delegate(BackupRestore.BacResBusinessLogic bacRes, string file) { bacRes.CreateXMLDataBackup(BLShared.CurrentDatabaseID.Value, file, DateTime.MinValue, DateTime.MaxValue); }, new SaveFileDialog(), XmlFilter, false);
        }

        private void databaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new Process object is handed to the backup call.
            RunBackup(delegate(BackupRestore.BacResBusinessLogic bacRes, string file) { bacRes.CreateEntireDatabaseBackup(file, Database.DAShared.SessionSchema, new System.Diagnostics.Process()); }, new SaveFileDialog(), DumpFilter, false);
        }

        private void treeStructureToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            RunBackup(delegate(BackupRestore.BacResBusinessLogic bacRes, string file) { bacRes.RestoreTreeStructureBackup(file); }, new OpenFileDialog(), XmlFilter, true);
        }

        private void toolStripMenuItem39_Click(object sender, EventArgs e)
        {
            RunBackup(delegate(BackupRestore.BacResBusinessLogic bacRes, string file) { bacRes.RestoreXMLDataBackup(file); }, new OpenFileDialog(), XmlFilter, true);
        }

        private void databaseToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            RunBackup(delegate(BackupRestore.BacResBusinessLogic bacRes, string file) { bacRes.RestoreEntireDatabase(file, new System.Diagnostics.Process()); }, new OpenFileDialog(), DumpFilter, true);
        }

        /// <summary>
        /// Asks for the file and runs the backup or restore; after a restore the tree is read and
        /// shown again.
        /// </summary>
        private void RunBackup(Action<BackupRestore.BacResBusinessLogic, string> Operation, FileDialog Dialog, string Filter, bool Restore)
        {
            try
            {
                // Both rules are checked before any dialog opens. Restores also need a current
                // database.
                if (!Login.LoginUserManager.AllowToProceed(BLShared.CurrentUser, Login.LoginUserManager.UserRights.Write) || BLShared.CurrentDatabaseID == null)
                {
                    return;
                }
                BackupRestore.BacResBusinessLogic bacRes = new BackupRestore.BacResBusinessLogic();
                string file = AskFile(Dialog, Filter);
                // A cancelled dialog yields an empty path, which goes through ValidateData like
                // any other.
                if (!bacRes.ValidateData(file))
                {
                    return;
                }
                Cursor = Cursors.WaitCursor;
                Operation(bacRes, file);
                if (Restore)
                {
                    // After a restore the caches and the tree are cleared, the default database is
                    // loaded again and then drawn. DisplayDefaultDatabaseTree does nothing while
                    // CurrentDatabaseID is null.
                    ClearVariables();
                    ClearEnvironment();
                    new NodeBusinessLogic().LoadDefaultDatabase(null);
                    DisplayDefaultDatabaseTree();
                }
                Cursor = Cursors.Default;
                // On success the file path is shown, titled with the backup menu text without its
                // & mnemonic marker.
                MessageBox.Show(this, file, ((ToolStripMenuItem)mnuBackup).Text.Replace("&", string.Empty), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // The cursor is reset on failure, since it was set to a wait cursor before the
                // operation.
                Cursor = Cursors.Default;
                DisplayException(ex, "RunBackup()");
            }
        }

        #endregion
    }
}
