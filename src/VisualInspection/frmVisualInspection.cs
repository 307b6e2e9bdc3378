/*
 * Lets the user edit a two-level grid of visual inspections and their checks, then save or discard
 * the changes. The constructor fills an attention-level drop-down, and Load binds the grid to a
 * binding list from VisualInspectionBusinessLogic and reshapes its columns. Grid events validate
 * names, confirm renames and deletes, and set defaults on new rows. The _CurrentStatus field links
 * these steps: cell edits and confirmed deletes set it to ModifyInProgress, and FormClosing then
 * asks before closing. Cancel and Save set it to another status, so closing through them skips
 * that prompt.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using System.Resources;
using UltraWave_Suite.Base_Classes;
using System.Linq;

namespace UltraWave_Suite.VisualInspection
{
    public partial class frmVisualInspection : Form
    {
        #region Variables

        /// <summary>
        /// Drives the unsaved-changes prompt in FormClosing. CellChange and confirmed deletes set
        /// ModifyInProgress; btnCancel_Click and Save replace it before they close the form.
        /// </summary>
        private BLShared.UIStatus _CurrentStatus;
        private VisualInspectionBusinessLogic m_BL = new VisualInspectionBusinessLogic();
        /// <summary>
        /// Bound to the grid by LoadList. Save passes this same list to the business logic, so it
        /// holds every edit, insert and delete made in the grid.
        /// </summary>
        private VisualInspectionBindingList m_VisualInspections;
        private bool _RefreshNeeded;
        /// <summary>
        /// One drop-down reused as the value list for the AttentionLevelID column. It is filled in
        /// the constructor, before Load hands it to that column in LoadList.
        /// </summary>
        private UltraDropDown m_uddAttentionLevels = new UltraDropDown();
        /// <summary>
        /// Supplies the generic error and close-without-saving texts; _ResManager below supplies
        /// this form's own captions and messages.
        /// </summary>
        private ResourceManager _MainResManager = new ResourceManager("UltraWave_Suite.MainStrings", System.Reflection.Assembly.GetExecutingAssembly());
        private ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.VisualInspection.Strings", System.Reflection.Assembly.GetExecutingAssembly());

        #endregion

        #region Constructors

        public frmVisualInspection()
        {
            InitializeComponent();
            _RefreshNeeded = false;
            // Runs before Load, so the drop-down already has its rows when LoadList attaches it to
            // the grid column.
            BindAttentionLevels();
        }

        #endregion

        #region Events

        private void frmVisualInspection_Load(object sender, EventArgs e)
        {
            LoadList();

            // Set the focus to the Add row if the grid is empty.
            if (ugVisualInspections.Rows.Count == 0)
            {
                // BeginInvoke delays the call until after Load returns, so the grid exists on
                // screen when the template add row is activated.
                this.BeginInvoke(new MethodInvoker(SetFocusToTemplateAddRow));
            }
        }

        private void SetFocusToTemplateAddRow()
        {
            // This is the only way that works to set the focus
            // to the Add row on an empty grid.
            this.ugVisualInspections.ActiveCell = this.ugVisualInspections.Rows.TemplateAddRow.Cells[0];
            // Putting the cell into edit mode lets the user start typing a first inspection name
            // at once.
            this.ugVisualInspections.PerformAction(UltraGridAction.EnterEditMode);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set from the business logic's SurveyRefreshNeeded after a successful save; it stays
        /// false after a cancel.
        /// </summary>
        public bool RefreshNeeded
        {
            get
            {
                return _RefreshNeeded;
            }
            set
            {
                _RefreshNeeded = value;
            }
        }

        #endregion

        #region Private helper functions

        /// <summary>
        /// Logs the error with the function name passed in and shows it to the user. If that fails,
        /// the catch repeats the same steps for the new exception.
        /// </summary>
        private void DisplayException(Exception ErrorObject, string FunctionName)
        {
            try
            {
	            string errmsg = _MainResManager.GetString ("z_msgmainerror", BLShared.CurrentUICulture);
				string errcap = _MainResManager.GetString("z_capmainerror", BLShared.CurrentUICulture);

                Log.Instance.LogMsg(ErrorObject.Message + ": Module Name - Visual Inspections Form" + " : FunctionName - " + FunctionName, Log.Level.Error);
                MessageBox.Show(errmsg + "\n\n" + ErrorObject.Message, errcap, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception e)
            {
				string errmsg = _MainResManager.GetString("z_msgmainerror", BLShared.CurrentUICulture);
				string errcap = _MainResManager.GetString("z_capmainerror", BLShared.CurrentUICulture);

                Log.Instance.LogMsg(e.Message + ": Module Name - Visual Inspections Form" + " : FunctionName - DisplayException(Exception ErrorObject, string FunctionName)", Log.Level.Error);
                MessageBox.Show(errmsg + "\n\n" + e.Message, errcap, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Binds the attention levels from the business logic to the shared drop-down. Cells store
        /// the Value member and show the Name member.
        /// </summary>
        private void BindAttentionLevels()
        {
            try
            {
                System.ComponentModel.BindingList<AttentionLevel> bl = m_BL.GetAttentionLevels();

                m_uddAttentionLevels.SetDataBinding(bl, null);
                m_uddAttentionLevels.ValueMember = "Value";
                m_uddAttentionLevels.DisplayMember = "Name";

                // The first attention level stays in the list, so stored values still resolve to
                // names, but it is not offered in the drop-down.
                m_uddAttentionLevels.Rows[0].Hidden = true;

                // Hides every column first so only the two columns re-shown below appear, whatever
                // other properties AttentionLevel has.
                foreach (UltraGridColumn c in m_uddAttentionLevels.DisplayLayout.Bands[0].Columns)
                {
                    c.Hidden = true;
                }

                m_uddAttentionLevels.DisplayLayout.Bands[0].Columns["SmallIcon"].Hidden = false;
                m_uddAttentionLevels.DisplayLayout.Bands[0].Columns["Name"].Hidden = false;

                m_uddAttentionLevels.DisplayLayout.Bands[0].Columns["SmallIcon"].Header.VisiblePosition = 0;
                // A 15-pixel column fits a small icon to the left of the name.
                m_uddAttentionLevels.DisplayLayout.Bands[0].Columns["SmallIcon"].Width = 15;
                m_uddAttentionLevels.DisplayLayout.Bands[0].Columns["Name"].CellAppearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                // Without headers or cell borders each drop-down row looks like a single
                // icon-and-text item.
                m_uddAttentionLevels.DisplayLayout.Bands[0].ColHeadersVisible = false;
                m_uddAttentionLevels.DisplayLayout.Bands[0].Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            }
            catch (Exception e)
            {
                DisplayException(e, "BindAttentionLevels()");
            }
        }

        /// <summary>
        /// Replaces the designer-defined data source with the list from the business logic, then
        /// hides all columns and re-shows only the ones below, with captions from the form's
        /// resources.
        /// </summary>
        private void LoadList()
        {
            UltraGridBand VISUAL_INSPECTIONS = null; //shortcut
            UltraGridColumn col = null; //shortcut

            try
            {
                // The grid bands are rebuilt from this list's structure, which is why the columns
                // below are keyed by property names such as Name and AttentionLevelID.
                m_VisualInspections = m_BL.GetVisualInspections(true);
                ugVisualInspections.DataSource = m_VisualInspections;

                foreach (UltraGridBand b in ugVisualInspections.DisplayLayout.Bands)
                {
                    // Band 0 stays visible; any other band is hidden unless its key is "Issues".
                    // Columns are all hidden here whatever the band.
                    b.Hidden = ((b.Index != 0) && (b.Key != "Issues"));

                    foreach (UltraGridColumn c in b.Columns)
                    {
                        c.Hidden = true;
                    }
                }

                VISUAL_INSPECTIONS = ugVisualInspections.DisplayLayout.Bands[0];

                col = VISUAL_INSPECTIONS.Columns["Name"];
                col.Hidden = false;
                col.Header.Caption = _ResManager.GetString("z_capColVisualInspection", BLShared.CurrentUICulture);
                // Typing is limited to 50 characters; the checks band below gets the same limit.
                col.MaxLength = 50;
                col.MinWidth = 150;
                col.AutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;

                col = VISUAL_INSPECTIONS.Columns["Active"];
                col.Hidden = false;
                col.Header.Caption = _ResManager.GetString("z_capColActive", BLShared.CurrentUICulture);

                // Bands[1] is taken as the checks band, whose rows are handled as Issue objects by
                // the other handlers.
                UltraGridBand CHECKS = ugVisualInspections.DisplayLayout.Bands[1];

                col = CHECKS.Columns["Name"];
                col.Hidden = false;
                col.Header.Caption = _ResManager.GetString("z_capColIssue", BLShared.CurrentUICulture);
                col.MaxLength = 50;
                col.MinWidth = 150;
                col.AutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;

                col = CHECKS.Columns["AttentionLevelID"];
                col.Hidden = false;
                col.Header.Caption = _ResManager.GetString("z_capColAttentionLevel", BLShared.CurrentUICulture);
                col.MinWidth = 100;
                col.ValueList = m_uddAttentionLevels;
                // DropDownList style allows only values from m_uddAttentionLevels, not free text.
                col.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;

                col = CHECKS.Columns["Active"];
                col.Hidden = false;
                col.Header.Caption = _ResManager.GetString("z_capColActive", BLShared.CurrentUICulture);

                // When a row update is cancelled, the typed data is kept and the row stays active,
                // so the user can correct it.
                ugVisualInspections.RowUpdateCancelAction = RowUpdateCancelAction.RetainDataAndActivation;

                // Sizes columns from the rows currently visible only, not from every row in the
                // list.
                ugVisualInspections.DisplayLayout.PerformAutoResizeColumns(false, PerformAutoSizeType.VisibleRows);
            }
            catch (Exception e)
            {
                DisplayException(e, "LoadList()");
            }
        }

        #region Other event handlers

        /// <summary>
        /// Asks for confirmation only when the list reports changes or deletes. Either way, closing
        /// sets UserCanceled first so FormClosing does not ask a second time.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (m_VisualInspections.HasChangesOrDeletes(true))
            {
                string msg = _ResManager.GetString("z_msgconfirmclose", BLShared.CurrentUICulture);
                string cap = _ResManager.GetString("z_capConfirm", BLShared.CurrentUICulture);

                if (MessageBox.Show(msg, cap, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
					_CurrentStatus = BLShared.UIStatus.UserCanceled;
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                }
                else
                {
                    // The button carries DialogResult.Cancel from the designer; resetting to None
                    // keeps the modal form open when the user answers No.
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }
            else
            {
				_CurrentStatus = BLShared.UIStatus.UserCanceled;
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// The form closes only if the business logic reports success; otherwise it stays open with
        /// the edits intact. Exceptions are shown, and the form also stays open.
        /// </summary>
        private void Save()
        {
            try
            {
                if (m_BL.SaveVisualInspections(m_VisualInspections))
                {
					_RefreshNeeded = m_BL.SurveyRefreshNeeded;
					// Setting a status other than ModifyInProgress before Close keeps FormClosing
					// from asking about unsaved changes.
					_CurrentStatus = BLShared.UIStatus.Completted;
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception e)
            {
                DisplayException(e, "Save()");
            }
        }

        /// <summary>
        /// Checks only Name cells in either band. Empty names and duplicates are rejected; renaming
        /// an already saved row needs confirmation. Example: another inspection is named "Weld" and
        /// the user types "weld", so the case-insensitive count is 1 and the update is cancelled.
        /// </summary>
        private void ugVisualInspections_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            if (e.Cell.Column.Key == "Name")
            {
                //Don't bother if no value is changing.
                //So, if there is a value before the change, and the
                //values are the same...then stop processing...
                if ((e.Cell.Value != null) && (e.NewValue != null) && (e.NewValue.ToString().Trim() == e.Cell.Value.ToString().Trim()))
                {
                    return;
                }

                if ((e.NewValue == null) || (e.NewValue == DBNull.Value) || (e.NewValue.ToString().Trim().Length == 0))
                {
                    string msg = _ResManager.GetString("z_msgemptyfield", BLShared.CurrentUICulture);
                    string cap = _ResManager.GetString("z_capinvaliddataentry", BLShared.CurrentUICulture);

                    MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    e.Cancel = true;
                    return;
                }

                VisualInspection _visualInspection;
                Issue _issue;

                //the name is changing, so now we need to see if we will 
                //cause a duplicate naming conflict...
                if (e.Cell.Band.Index == 0)
                {
                    //get the visual inspection from the row
                    _visualInspection = (VisualInspection)e.Cell.Row.ListObject;
                    // A fresh Issue is only a placeholder that no list item equals; the band 0
                    // test below never reads it.
                    _issue = new Issue(); //we don't need issues but this is required
                }
                else
                {
                    _visualInspection = (VisualInspection)e.Cell.Row.ParentRow.ListObject;
                    _issue = (Issue)e.Cell.Row.ListObject;
                }

                //Select the count of visual inspections where the name is the new
                //name, but:  the new name is not for the same existing visual inspection,
                //          OR    the new name has a duplicate across other visual inspections    
                if ((e.Cell.Band.Index == 0 &&
                        m_VisualInspections.
                        Count(v => ((v.Name != null) && (v != _visualInspection) &&
                                                        (v.Name.ToLower() == e.NewValue.ToString().ToLower()))) > 0)
                    ||
                    (e.Cell.Band.Index == 1 &&
                        _visualInspection.Issues.Count(i => ((i.Name != null) && (i != _issue) &&
                                                        (i.Name.ToLower() == e.NewValue.ToString().ToLower()))) > 0))
                
                {
                    string msg = _ResManager.GetString("z_msgduplicatename", BLShared.CurrentUICulture);
                    string cap = _ResManager.GetString("z_capinvaliddataentry", BLShared.CurrentUICulture);

                    MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    e.Cancel = true;
                    return;
                }

                string sMsg = _ResManager.GetString("z_msgconfirmnamechange", BLShared.CurrentUICulture);
                string sCap = _ResManager.GetString("z_capConfirm", BLShared.CurrentUICulture);

                bool newRow = false;

                if (e.Cell.Band.Index == 0)
                {
                    // The confirmation text takes the old and the new name.
                    sMsg = string.Format(sMsg, e.Cell.Value, e.NewValue);
                    // A missing ID marks a row that has not been saved yet.
                    if (((VisualInspection)e.Cell.Row.ListObject).ID.HasValue == false) newRow = true;
                }
                else
                {
                    sMsg = string.Format(sMsg, e.Cell.Value, e.NewValue);
                    if (((Issue)e.Cell.Row.ListObject).ID.HasValue == false) newRow = true;
                }

                // Unsaved rows are renamed without asking, because nothing stored is affected.
                if (newRow == true)
                {
                    e.Cancel = false;
                    return;
                }

                if (MessageBox.Show(sMsg, sCap, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Handles a Name cell left empty. ForceExit reverts the cell silently. Otherwise OK keeps
        /// the user editing, and Cancel removes the row if it has not been saved. Escape on an
        /// empty new name also removes the unsaved row.
        /// </summary>
        private void ugVisualInspections_BeforeExitEditMode(object sender, BeforeExitEditModeEventArgs e)
        {
            if (ugVisualInspections.ActiveCell.Column.Key == "Name")
            {
                if (ugVisualInspections.ActiveCell.Text.Trim().Length == 0)
                {
                    bool bEmptyNameDoCancel = false;

                    if (!e.CancellingEditOperation)
                    {
                        //if you are validating all controls on the form
                        //in the event handler for a button click event, you pass a ForceExit 
                        //parameter value of True...when that parameter is True, then just cancel the
                        //cell update and reject it.

                        if (e.ForceExit == true)
                        {
                            // CancelUpdate puts back the cell's previous value instead of
                            // committing an empty name.
                            ugVisualInspections.ActiveCell.CancelUpdate();
                            return;
                        }

                        string msg = _ResManager.GetString("z_msgemptyfield", BLShared.CurrentUICulture);
                        string cap = _ResManager.GetString("z_capinvaliddataentry", BLShared.CurrentUICulture);

                        if (MessageBox.Show(msg, cap, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                        {
                            e.Cancel = true;
                        }
                        else
                        {
                            bEmptyNameDoCancel = true;
                        }

                    }

                    // Only rows without an ID are deleted here; a saved row with an emptied name
                    // keeps its data and is not removed.
                    if ((e.CancellingEditOperation) || (bEmptyNameDoCancel))
                    {
                        //this handles the scenario where someone added something...and then
                        //pressed the Cancel button.  By cancelling the add row, we need to remove
                        //the row from the list, as it would get saved to db erroneously.

                        if (ugVisualInspections.ActiveCell.Band.Index == 0)
                        {
                            VisualInspection vis = (VisualInspection)ugVisualInspections.ActiveCell.Row.ListObject;

                            if (vis.ID == null)
                            {
                                ugVisualInspections.ActiveCell.Row.Delete();
                            }
                        }
                        else
                        {
                            Issue iss = (Issue)ugVisualInspections.ActiveCell.Row.ListObject;
                            if (iss.ID == null)
                            {
                                ugVisualInspections.ActiveCell.Row.Delete();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A new inspection row is expanded so its checks band and add row show at once. A new
        /// check gets attention level 2, so its drop-down cell starts with a value.
        /// </summary>
        private void ugVisualInspections_AfterRowInsert(object sender, RowEventArgs e)
        {
            switch (e.Row.Band.Index)
            {
                case 0: //visual inspections band is added, so force all child names to be expanded.
                    e.Row.ExpandAll();
                    return;
                case 1: //checks band is affected, then default attention level to 2
                    e.Row.Cells["AttentionLevelID"].Value = 2;
                    return;
            }
        }

        private void ugVisualInspections_CellChange(object sender, CellEventArgs e)
        {
            _CurrentStatus = BLShared.UIStatus.ModifyInProgress;
        }

        /// <summary>
        /// Checks whose ReadOnly flag is set are shown but cannot be edited; inspection rows are
        /// not changed here.
        /// </summary>
        private void ugVisualInspections_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (e.Row.ListObject != null)
            {
                switch (e.Row.Band.Index)
                {
                    case 1: //issues band is being initialized
                        Issue iss = (Issue)e.Row.ListObject;

                        if (iss.ReadOnly == true)
                        {
                            e.Row.Activation = Activation.NoEdit;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Replaces the grid's own delete prompt. The loop stops at the first row that has an ID,
        /// so a prompt appears only if at least one selected row is already saved; deleting only
        /// unsaved rows asks nothing.
        /// </summary>
        private void ugVisualInspections_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            string sMsg = _ResManager.GetString("z_msgconfirmdelete", BLShared.CurrentUICulture)
                                                + Environment.NewLine + Environment.NewLine
                                                + _ResManager.GetString("z_msgResponsesWillBeDeletedToo", BLShared.CurrentUICulture);
            string sCap = _ResManager.GetString("z_capConfirm", BLShared.CurrentUICulture);

            bool newRow = false;
            VisualInspection v;
            Issue i;

            foreach (UltraGridRow r in e.Rows)
            {
                if (r.Band.Index == 0)
                {
                    v = (VisualInspection)r.ListObject;
                    if (v.ID == null) continue;
                    newRow = true;
                    break;
                }
                else
                {
                    i = (Issue)r.ListObject;
                    if (i.ID != null)
                    {
                        newRow = true;
                        break;
                    }
                }
            }
            e.DisplayPromptMsg = false; //we want to show our own messages

            if (newRow == true)
            {
                // The band and count of the selection pick the singular or plural noun put into
                // the message, e.g. one check row gives the z_issue text.
                if (e.Rows[0].Band.Index == 0)
                {
                    if (e.Rows.Count() == 1)
                    {
                        sMsg = string.Format(sMsg, _ResManager.GetString("z_visualinspection", BLShared.CurrentUICulture));
                    }
                    else
                    {
                        sMsg = string.Format(sMsg, _ResManager.GetString("z_visualinspections", BLShared.CurrentUICulture));
                    }
                }

                else
                {
                    if (e.Rows.Count() == 1)
                    {
                        sMsg = string.Format(sMsg, _ResManager.GetString("z_issue", BLShared.CurrentUICulture));
                    }
                    else
                    {
                        sMsg = string.Format(sMsg, _ResManager.GetString("z_issues", BLShared.CurrentUICulture));
                    }
                }

                if (MessageBox.Show(sMsg, sCap, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
                else
                {
                    // A confirmed delete marks the form as modified, so closing without saving
                    // then asks first.
                    _CurrentStatus = BLShared.UIStatus.ModifyInProgress;

                }
            }
        }
        #endregion

        /// <summary>
        /// Asks before closing only while _CurrentStatus is ModifyInProgress; answering No cancels
        /// the close. Paths that set another status first, such as Save and Cancel, close without
        /// this prompt.
        /// </summary>
        private void frmVisualInspection_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (_CurrentStatus == BLShared.UIStatus.ModifyInProgress)
                {
                    if (MessageBox.Show(_MainResManager.GetString("z_msgclosewithoutsaving", BLShared.CurrentUICulture), _ResManager.GetString("z_capConfirm", BLShared.CurrentUICulture), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are rethrown as SDTException carrying this form and handler name instead
                // of being shown here.
                throw new SDTException(ex.Message, "frmVisualInspection", "frmVisualInspection_FormClosing()");
            }
        }

        private void VisualInspection_Added()
        {
        }

        /// <summary>
        /// Wired to the grid in InitializeComponent; removing this method requires removing that
        /// subscription too, as for the other empty grid handlers below.
        /// </summary>
        private void ugVisualInspections_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {

        }

        private void ugVisualInspections_CellListSelect(object sender, CellEventArgs e)
        {

        }

        private void ugVisualInspections_TextChanged(object sender, EventArgs e)
        {
            // Writes the event arguments to the console on each change of the grid's text.
            Console.WriteLine(e);
        }

        private void ugVisualInspections_Validating(object sender, CancelEventArgs e)
        {

        }

        private void ugVisualInspections_BeforeRowInsert(object sender, BeforeRowInsertEventArgs e)
        {

        }

        private void ugVisualInspections_BeforeRowUpdate(object sender, CancelableRowEventArgs e)
        {
            // Writes the event arguments to the console before each row update; it never cancels
            // the update.
            Console.WriteLine(e);
        }

        private void ugVisualInspections_CellDataError(object sender, CellDataErrorEventArgs e)
        {

        }

        private void ugVisualInspections_AfterRowUpdate(object sender, RowEventArgs e)
        {

        }

        private void ugVisualInspections_AfterCellUpdate(object sender, CellEventArgs e)
        {

        }

        private void ugVisualInspections_BeforeCellDeactivate(object sender, CancelEventArgs e)
        {

        }

        #endregion

         
    }
}
