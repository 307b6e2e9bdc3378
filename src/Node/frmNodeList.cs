/*
 * Presents the stored databases in a single-select list, with a name box that mirrors the
 * selection and serves as the input for creating or renaming. Loading fills the list and
 * preselects the current database. Every change of selection refreshes the name box and enables
 * Edit and Open only while one row is selected. Each list row carries its DatabaseNode in Tag,
 * which SelectedDatabase reads back. Creating stays in the form and reloads the list, while
 * renaming or opening records the result through Finish and closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using UltraWave_Suite.Base_Classes;

namespace UltraWave_Suite.Node
{
    /// <summary>
    /// Lists the databases: creates one, renames the selected one, or opens it as the current
    /// database. The caller reads CurrentStatus, CurrentMode and SelectedNodeID: Browse when a
    /// database was chosen to open, EditEntry when one was renamed.
    /// </summary>
    public partial class frmNodeList : Form
    {
        private readonly NodeBusinessLogic.TreeNodeTypes _NodeType;
        private readonly NodeBusinessLogic _NodeBusinessLogic = new NodeBusinessLogic();

        public BLShared.UIStatus CurrentStatus { get; private set; }
        public BLShared.UIModes CurrentMode { get; private set; }
        public int? SelectedNodeID { get; private set; }

        public frmNodeList(NodeBusinessLogic.TreeNodeTypes NodeType, Form OwnerForm)
        {
            InitializeComponent();
            _NodeType = NodeType;
            Owner = OwnerForm;
            CurrentStatus = BLShared.UIStatus.None;
            CurrentMode = BLShared.UIModes.Browse;
        }

        private void frmNodeList_Load(object sender, EventArgs e)
        {
            try
            {
                // Preselects the database currently in use, if it is among those listed.
                FillList(BLShared.CurrentDatabaseID);
            }
            catch (Exception ex)
            {
                ShowError(ex, "frmNodeList_Load(object sender, EventArgs e)");
            }
        }

        /// <summary>
        /// Fills the list with the databases and selects the one with the given id.
        /// </summary>
        private void FillList(int? SelectID)
        {
            // Clearing first makes this safe to call again after a database is added.
            lvDatabases.Items.Clear();
            List<DatabaseNode> databases = _NodeBusinessLogic.RetrieveDatabases();
            foreach (DatabaseNode database in databases)
            {
                ListViewItem item = new ListViewItem(database.NodeName);
                item.Tag = database;
                lvDatabases.Items.Add(item);
                if (database.NodeID == SelectID)
                {
                    item.Selected = true;
                    item.Focused = true;
                }
            }
            SetButtons();
        }

        private DatabaseNode SelectedDatabase
        {
            // With MultiSelect off the count is zero or one; zero yields null, which disables Edit
            // and Open.
            get { return lvDatabases.SelectedItems.Count == 1 ? lvDatabases.SelectedItems[0].Tag as DatabaseNode : null; }
        }

        private void SetButtons()
        {
            DatabaseNode database = SelectedDatabase;
            // Copying the name here lets the user edit it in place for a rename; with no selection
            // the box is emptied for a new name.
            txtName.Text = database == null ? string.Empty : database.NodeName;
            cmdEdit.Enabled = database != null;
            cmdOpen.Enabled = database != null;
        }

        private void lvDatabases_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetButtons();
        }

        private void cmdNew_Click(object sender, EventArgs e)
        {
            try
            {
                // A null result leaves the list as it is. After a successful create the form stays
                // open with CurrentStatus still None and only CurrentMode changed to NewEntry, and
                // the new row is selected.
                DatabaseNode database = _NodeBusinessLogic.SaveAndRetrieveDatabase(txtName.Text.Trim(), _NodeBusinessLogic.RetrieveDatabaseIcon());
                if (database != null)
                {
                    CurrentMode = BLShared.UIModes.NewEntry;
                    FillList(database.NodeID);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex, "cmdNew_Click(object sender, EventArgs e)");
            }
        }

        private void cmdEdit_Click(object sender, EventArgs e)
        {
            try
            {
                DatabaseNode database = SelectedDatabase;
                if (database == null) return;
                // The stored row is read again for its uid and icon, so only the name changes in
                // the update. A false result keeps the form open.
                DatabaseNode stored = _NodeBusinessLogic.RetrieveDatabase((int)database.NodeID);
                if (_NodeBusinessLogic.UpdateDatabase(stored.m_guid, (int)stored.NodeID, txtName.Text.Trim(), stored.DatabaseIcon))
                {
                    Finish(BLShared.UIModes.EditEntry, stored.NodeID);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex, "cmdEdit_Click(object sender, EventArgs e)");
            }
        }

        private void cmdOpen_Click(object sender, EventArgs e)
        {
            DatabaseNode database = SelectedDatabase;
            if (database != null)
            {
                Finish(BLShared.UIModes.Browse, database.NodeID);
            }
        }

        private void lvDatabases_DoubleClick(object sender, EventArgs e)
        {
            cmdOpen_Click(sender, e);
        }

        /// <summary>
        /// This button is also the form's CancelButton, so pressing Esc runs this handler as well.
        /// </summary>
        private void cmdClose_Click(object sender, EventArgs e)
        {
            CurrentStatus = BLShared.UIStatus.UserCanceled;
            Close();
        }

        private void Finish(BLShared.UIModes Mode, int? NodeID)
        {
            // All three results are set before Close so the caller sees them once the dialog
            // returns.
            CurrentMode = Mode;
            SelectedNodeID = NodeID;
            CurrentStatus = BLShared.UIStatus.Completted;
            Close();
        }

        private void ShowError(Exception ex, string Method)
        {
            Log.Instance.LogMsg("frmNodeList." + Method + ": " + ex.Message, Log.Level.Error);
            MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
