/*
 * Lets the user name a new list, checks the name, and saves it through SurveyListBusinessLogic.
 * The constructor fixes the list type for the dialog's life. cmdOk_Click trims the text and
 * rejects an empty or already used name with a warning, keeping the dialog open; otherwise it
 * saves and closes. cmdCancel_Click closes without saving, and the caller reads CurrentStatus and
 * LastSavedListID once the dialog is closed.
 */
#region Using Directives

using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using UltraWave_Suite.Base_Classes;

#endregion

namespace UltraWave_Suite.SurveyList
{
    /// <summary>
    /// Names a new survey list of one type in the current database. On OK the list is saved:
    /// CurrentStatus is Completted and LastSavedListID holds its ID, for the caller to add the
    /// points to it.
    /// </summary>
    public partial class frmSurveyList : Form
    {
        #region Internal Objects

        private ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.SurveyList.SurveyListStrings", Assembly.GetExecutingAssembly());
        private SurveyListBusinessLogic _SurveyManager;
        /// <summary>
        /// Stays None if the dialog is closed from its title bar, so callers can tell that apart
        /// from OK and Cancel.
        /// </summary>
        private BLShared.UIStatus _CurrentStatus = BLShared.UIStatus.None;
        private int? _LastSavedListID = null;

        #endregion

        public frmSurveyList(SurveyListBusinessLogic.SurveyListTypes SurveyType)
        {
            _SurveyManager = new SurveyListBusinessLogic(SurveyType);
            InitializeComponent();
            // Caps typing at the tables' name length, so the saved name never needs cutting.
            txtName.MaxLength = SurveyListBusinessLogic.MaxListNameLength;
            // Both names of a type share one value, so Survey_GARRALIA170 also picks the first
            // title.
            this.Text = _ResManager.GetString(SurveyType == SurveyListBusinessLogic.SurveyListTypes.Survey_SDT170 ? "String1" : "String2", BLShared.CurrentUICulture);
        }

        #region Properties

        public BLShared.UIStatus CurrentStatus
        {
            get { return _CurrentStatus; }
        }

        public int? LastSavedListID
        {
            get { return _LastSavedListID; }
        }

        #endregion

        #region Event Handlers

        private void cmdOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Trimmed first, so a name of only spaces counts as empty and the stored name has
                // no outer blanks.
                string Name = txtName.Text.Trim();
                if (Name.Length == 0)
                {
                    MessageBox.Show(_ResManager.GetString("String3", BLShared.CurrentUICulture), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtName.Focus();
                    return;
                }
                if (_SurveyManager.IsSurveyListNameExists(Name))
                {
                    MessageBox.Show(_ResManager.GetString("String4", BLShared.CurrentUICulture), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtName.Focus();
                    return;
                }
                _LastSavedListID = _SurveyManager.SaveSurveyList(Name);
                _CurrentStatus = BLShared.UIStatus.Completted;
                this.Close();
            }
            catch (Exception ex)
            {
                // If the check or the save throws, the status and ID keep their old values and the
                // dialog stays open for another try.
                Log.Instance.LogMsg(ex.Message, Log.Level.Error);
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            _CurrentStatus = BLShared.UIStatus.UserCanceled;
            this.Close();
        }

        #endregion
    }
}
