/*
 * Dialog for adding or editing one event type, made of a message (at most 30 characters) and an
 * active flag. The constructor fixes the mode and, for editing, the record ID; on load the title
 * is chosen by mode and, in edit mode, the record is fetched and copied into the controls. Editing
 * either control sets the status to modify-in-progress, which makes closing ask for confirmation.
 * Save, reached by the button or the Enter key, adds or updates through the business logic object
 * and, on success, marks the status completed and closes the form.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Resources;

using UltraWave_Suite.Base_Classes;
using UIModes = UltraWave_Suite.Base_Classes.BLShared.UIModes;
using UIStatus = UltraWave_Suite.Base_Classes.BLShared.UIStatus;

namespace UltraWave_Suite.Narration
{
    public partial class frmEventType : Form
    {
        #region "DECLARATIONS"
        
        ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.Narration.EventTypeStrings", System.Reflection.Assembly.GetExecutingAssembly());

        NarrativeBusinessLogic _EventTypeManager = new NarrativeBusinessLogic();

        /// <summary>
        /// Stays null unless the three-argument constructor is used.
        /// </summary>
        System.Nullable<int> _ID = null;
        EventType _EventType = new EventType();

        /// <summary>
        /// This zero value of the enum is replaced by each constructor before it is read.
        /// </summary>
        BLShared.UIModes _CurrentMode = new BLShared.UIModes();
        BLShared.UIStatus _CurrentStatus = UIStatus.None;

        #endregion

        #region "CONSTRUCTION & DESTRUCTION"

        public frmEventType()
        {
            _CurrentMode = UIModes.NewEntry;
            _CurrentStatus = BLShared.UIStatus.None;

            InitializeComponent();
        }

        public frmEventType(UIModes CurrentMode)
        {
            _CurrentMode = CurrentMode;
            _CurrentStatus = BLShared.UIStatus.None;

            InitializeComponent();
        }

        public frmEventType(UIModes CurrentMode, int ID)
        {
            _CurrentMode = CurrentMode;
            _ID = ID;
            _CurrentStatus = BLShared.UIStatus.None;

            InitializeComponent();
        }

        #endregion

        #region "PROPERTIES"

        /// <summary>
        /// Exposes the outcome of the dialog; it is Completted only after a successful add or
        /// update.
        /// </summary>
        public BLShared.UIStatus CurrentStatus
        {
            get { return _CurrentStatus; }
        }

        #endregion

        #region "METHODS"

        private string GetFormText()
        {
            string formText = string.Empty;

            // Any mode other than new or edit gets the generic title.
            switch (_CurrentMode)
            {
                case UIModes.NewEntry :
                    formText = _ResManager.GetString("NewEventType", BLShared.CurrentUICulture);
                    break;

                case UIModes.EditEntry :
                    formText = _ResManager.GetString("EditEventType", BLShared.CurrentUICulture);
                    break;

                default :
                    formText = _ResManager.GetString("EventType", BLShared.CurrentUICulture);
                    break;
            }

            return formText;
        }

        public void LoadEventType()
        {
            // With no ID given, Convert.ToInt32 turns the null into 0. When no record comes back,
            // the controls keep their designer defaults.
            _EventType = _EventTypeManager.RetrieveEventType(Convert.ToInt32(_ID));

            if (_EventType != null)
            {
                txtEventTypeMessage.Text = _EventType.Message;
                // The Tag holds the record ID as text.
                txtEventTypeMessage.Tag = _EventType.ID.ToString();

                chkEventTypeActive.Checked = _EventType.Active;
            }
        }

        #endregion

        #region "EVENTS"

        private void frmEventType_Load(object sender, System.EventArgs e)
        {
            this.Text = GetFormText();

            if (_CurrentMode == UIModes.EditEntry)
            {
                LoadEventType();
            }

            // Filling the controls above fires ValueChanged, so the status is reset here;
            // otherwise closing an unchanged record would still prompt.
            _CurrentStatus = UIStatus.None;
        }

        private void AddEventType()
        {
            // Clearing the ID makes the business layer treat the record as new; each add gets a
            // fresh Guid.
            _EventType.ID = null;
            _EventType.Message = txtEventTypeMessage.Text.Trim();
            _EventType.Guid = System.Guid.NewGuid();
            _EventType.Active = chkEventTypeActive.Checked;

            _EventType = _EventTypeManager.AddEventType(_EventType);

            // The returned object replaces the local one, and a non-null ID is the sign that the
            // add succeeded; otherwise the form stays open.
            if (_EventType.ID != null)
            {
                // Setting Completted before Close keeps the closing handler from asking for
                // confirmation.
                _CurrentStatus = UIStatus.Completted;
                this.Close();
            }
        }

        private void UpdateEventType()
        {
            _EventType.Message = txtEventTypeMessage.Text.Trim();
            _EventType.Active = chkEventTypeActive.Checked;

            if (_EventTypeManager.UpdateEventType(_EventType) == true)
            {
                _CurrentStatus = UIStatus.Completted;
                this.Close();
            }
        }

        private void Save()
        {
            try
            {
                // Modes other than new or edit save nothing.
                switch (_CurrentMode)
                {
                    case UIModes.NewEntry :
                        AddEventType();
                        break;

                    case UIModes.EditEntry:
                        UpdateEventType();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Rewraps any failure with the form name and method; the click and key handlers
                // wrap it once more.
                throw new SDTException(ex.Message, this.Name, "Save()");
            }
        }

        private void cmdSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                Save();
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, this.Name, "cmdSave_Click()");
            }
        }

        private void ValueChanged(object sender, System.EventArgs e)
        {
            _CurrentStatus = UIStatus.ModifyInProgress;
        }

        private void frmEventType_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                // The message box appears only when there are unsaved edits; answering No cancels
                // the close, while Yes or no edits let it proceed.
                if ((_CurrentStatus == UIStatus.ModifyInProgress)
                    && (MessageBox.Show(_ResManager.GetString("z_msgconfirmclose", BLShared.CurrentUICulture), _ResManager.GetString("capConfirm", BLShared.CurrentUICulture), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, this.Name, "frmEventType_FormClosing()");
            }
        }

        /// <summary>
        /// KeyPreview is on, so these keys reach the form even while the text box has focus; Enter
        /// saves just like the button.
        /// </summary>
        private void frmEventType_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Escape)
                {
                    this.Close();
                }
                else if (e.KeyCode == Keys.Enter)
                {
                    Save();
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, this.Name, "frmEventType_KeyDown()");
            }
        }

        #endregion
    }
}
