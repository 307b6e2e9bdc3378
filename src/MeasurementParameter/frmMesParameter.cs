/*
 * Dialog that shows and saves three default settings through SysConfigBusinessLogic: the
 * temperature unit, the report paper size and the grease amount per half stroke. Load fills the
 * lists and selects the stored values. Save checks the grease amount, writes all three settings,
 * reloads the defaults and resets the measurement views before closing. CurrentStatus stays
 * UserCanceled unless the save reaches its end, so the caller can tell whether it finished.
 */
using System;
using System.Windows.Forms;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.SystemConfig;

namespace UltraWave_Suite.MeasurementParameter
{
    /// <summary>
    /// The measurement parameters the program keeps as settings: the temperature unit the
    /// readings are shown in, the grease amount of a half stroke and the reports' paper size.
    /// Completted when they were saved; the measurement grid is then filled again.
    /// </summary>
    public partial class frmMesParameter : Form
    {
        /// <summary>
        /// Only a save that runs to its end sets Completted; closing any other way reports
        /// UserCanceled.
        /// </summary>
        private BLShared.UIStatus _CurrentStatus = BLShared.UIStatus.UserCanceled;
        private SysConfigBusinessLogic _SysConfig = new SysConfigBusinessLogic();

        public frmMesParameter()
        {
            InitializeComponent();
        }

        public BLShared.UIStatus CurrentStatus
        {
            get { return _CurrentStatus; }
        }

        private void frmMesParameter_Load(object sender, EventArgs e)
        {
            try
            {
                cboTemperature.Items.AddRange(new object[] { "°C", "°F" });
                // The stored value is compared with Fahrenheit's numeric enum value; a match
                // selects index 1 (°F), and anything else selects °C.
                cboTemperature.SelectedIndex = Setting(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit) == SensorBusinessLogic.TemparetureUnits.Fahrenheit.GetHashCode() ? 1 : 0;
                cboPaperSize.Items.AddRange(Enum.GetNames(typeof(SysConfigBusinessLogic.PaperSizes)));
                // Index 1 is chosen only for Letter's value; on save the selected index itself is
                // stored.
                cboPaperSize.SelectedIndex = Setting(SysConfigBusinessLogic.DefaultSettings.ReportPaperSize) == SysConfigBusinessLogic.PaperSizes.Letter.GetHashCode() ? 1 : 0;
                // The grease amount is shown as stored text, without parsing.
                txtGreaseHalfStroke.Text = _SysConfig.RetrieveDefaultSetting(SysConfigBusinessLogic.DefaultSettings.AmountGreaseHalfStroke);
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("frmMesParameter_Load: " + ex.Message, Log.Level.Error);
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private int Setting(SysConfigBusinessLogic.DefaultSettings Setting)
        {
            int value;
            // A missing or non-numeric setting reads as 0, which selects the first item in either
            // list.
            return int.TryParse(_SysConfig.RetrieveDefaultSetting(Setting), out value) ? value : 0;
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            try
            {
                double amount;
                // An empty field is accepted and saved as empty; non-empty text must parse as a
                // number in the current culture.
                if (txtGreaseHalfStroke.Text.Trim().Length > 0 && !double.TryParse(txtGreaseHalfStroke.Text, out amount))
                {
                    // The label's text serves as the warning message.
                    MessageBox.Show(lblGreaseHalfStroke.Text, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtGreaseHalfStroke.Focus();
                    return;
                }
                // The unit is stored as the enum's numeric value, the form Load compares against.
                Save(SysConfigBusinessLogic.DefaultSettings.TemperatureUnit, (cboTemperature.SelectedIndex == 1 ? SensorBusinessLogic.TemparetureUnits.Fahrenheit : SensorBusinessLogic.TemparetureUnits.Celcius).GetHashCode().ToString());
                Save(SysConfigBusinessLogic.DefaultSettings.ReportPaperSize, cboPaperSize.SelectedIndex.ToString());
                Save(SysConfigBusinessLogic.DefaultSettings.AmountGreaseHalfStroke, txtGreaseHalfStroke.Text.Trim());
                // Reloaded after all three writes, so later readers see the new values.
                _SysConfig.ReloadDefaultSettings();
                // The grid's rows hold values in the old unit: they are built again.
                MeasurementBusinessLogic.ResetMeasurementViews();
                // Set only after every step succeeded; an exception leaves the dialog open and the
                // status at UserCanceled.
                _CurrentStatus = BLShared.UIStatus.Completted;
                Close();
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("frmMesParameter.cmdSave_Click: " + ex.Message, Log.Level.Error);
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Save(SysConfigBusinessLogic.DefaultSettings Setting, string Value)
        {
            _SysConfig.UpdateSystemSetting(new SysConfig(SysConfigBusinessLogic.SysConfigTypes.Default_Settings, Setting, Value));
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Leaves CurrentStatus at UserCanceled.
            Close();
        }
    }
}
