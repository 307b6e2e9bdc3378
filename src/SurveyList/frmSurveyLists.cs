/*
 * Lets the user pick one existing list of the given type and adds the node IDs given to the
 * constructor to it. The load handler fills the ListView with the current database's lists, keeps
 * each list's ID in the item's Tag, and selects the first row. OK, or a double-click, reads the
 * selected Tag and calls the save method for the type. The dialog closes only when that save
 * reports success, and the caller reads CurrentStatus afterwards.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using UltraWave_Suite.Base_Classes;

#endregion

namespace UltraWave_Suite.SurveyList
{
    /// <summary>
    /// Shows the survey lists of one type in the current database; on OK the given nodes
    /// (measurement points for GARRALIA270 lists, their parent nodes for GARRALIA170 lists) are
    /// added to the chosen list and CurrentStatus is Completted.
    /// </summary>
    public partial class frmSurveyLists : Form
    {
        #region Internal Objects

        private ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.SurveyList.SurveyListStrings", Assembly.GetExecutingAssembly());
        private SurveyListBusinessLogic _SurveyManager;
        private SurveyListBusinessLogic.SurveyListTypes _SurveyType;
        /// <summary>
        /// Held unchanged from construction until OK and passed as they are to the save call.
        /// </summary>
        private string[] _NodeIDs;
        private BLShared.UIStatus _CurrentStatus = BLShared.UIStatus.None;

        #endregion

        public frmSurveyLists(SurveyListBusinessLogic.SurveyListTypes SurveyType, string[] NodeIDs)
        {
            _SurveyType = SurveyType;
            _SurveyManager = new SurveyListBusinessLogic(SurveyType);
            _NodeIDs = NodeIDs;
            InitializeComponent();
            this.Text = _ResManager.GetString(SurveyType == SurveyListBusinessLogic.SurveyListTypes.Survey_SDT170 ? "String5" : "String6", BLShared.CurrentUICulture);
        }

        public BLShared.UIStatus CurrentStatus
        {
            get { return _CurrentStatus; }
        }

        #region Event Handlers

        private void frmSurveyLists_Load(object sender, EventArgs e)
        {
            try
            {
                // Empty when no database is open, which leaves the view blank so that OK only
                // warns.
                List<SurveyList> Lists = _SurveyManager.RetrieveSurveyLists();
                lstLists.Items.Clear();
                for (int i = 0; i < Lists.Count; i++)
                {
                    ListViewItem Item = new ListViewItem(Lists[i].SurverListName);
                    Item.Tag = Lists[i].SurverListID;
                    lstLists.Items.Add(Item);
                }
                if (lstLists.Items.Count > 0)
                {
                    // Preselecting the first row lets OK, or Enter through AcceptButton, work
                    // without a click.
                    lstLists.Items[0].Selected = true;
                }
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg(ex.Message, Log.Level.Error);
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            try
            {
                // MultiSelect is off, so at most one item is selected and index 0 is the choice.
                if (lstLists.SelectedItems.Count == 0)
                {
                    MessageBox.Show(_ResManager.GetString("String7", BLShared.CurrentUICulture), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                int ListID = Convert.ToInt32(lstLists.SelectedItems[0].Tag);
                // Survey_GARRALIA170 has the same value as Survey_SDT170, so either name takes the
                // first branch, and the other type value goes to the second.
                bool Saved = _SurveyType == SurveyListBusinessLogic.SurveyListTypes.Survey_SDT170
                    ? _SurveyManager.SaveSurveyListItemsForSurvey170(ListID, _NodeIDs)
                    : _SurveyManager.SaveSurveyListItemsForSurvey270(ListID, _NodeIDs);
                // A false result leaves the dialog open with no message and the status unchanged.
                if (Saved)
                {
                    _CurrentStatus = BLShared.UIStatus.Completted;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg(ex.Message, Log.Level.Error);
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lstLists_DoubleClick(object sender, EventArgs e)
        {
            // Routed through the OK handler so a double-click gets the same selection check and
            // save.
            cmdOk_Click(sender, e);
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            _CurrentStatus = BLShared.UIStatus.UserCanceled;
            this.Close();
        }

        #endregion
    }
}
