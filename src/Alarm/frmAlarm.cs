/*
 * Lets the user attach an alarm to several categories, which all use the sensor of the first
 * category. Load reads that sensor and fills the trigger combo from the sensor group. In
 * AttachAlarm mode it also lists the stored alarms, and picking one fills the editor through
 * ShowAlarm. In AttachWithNew mode, OK runs BuildAlarm to validate the editor, saves the alarm
 * through SaveAndRetrieveAlarm and then attaches it. _Alarms and _References are kept
 * index-for-index with lstAlarms and cboReference, because the handlers look entries up by
 * SelectedIndex. CurrentStatus leaves None only when OK attaches successfully (Completted) or
 * Cancel is pressed (UserCanceled).
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Node;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.Views.Alarm;

#endregion

namespace UltraWave_Suite.Alarm
{
    /// <summary>
    /// Attaches an alarm to the selected points, which share one sensor. In AttachAlarm mode it
    /// lists the alarms defined for that sensor and shows the chosen one; in AttachWithNew mode
    /// the user defines a new alarm (safe, absolute and/or relative mode), which is saved and
    /// attached. CurrentStatus is Completted once the alarm is attached.
    /// </summary>
    public partial class frmAlarm : Form
    {
        #region Internal Objects

        private ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.Alarm.AlarmStrings", Assembly.GetExecutingAssembly());
        private AlarmBusinessLogic _AlarmManager = new AlarmBusinessLogic();
        /// <summary>
        /// Only the first ID is read, to find the sensor and its alarms, but every ID is passed to
        /// AttachAlarm. Each ID goes through Convert.ToInt32, so a non-numeric ID throws, and Load
        /// catches it.
        /// </summary>
        private readonly string[] _CategoryIDs;
        private readonly AlarmBusinessLogic.AlarmUIModes _Mode;
        /// <summary>
        /// Closing the window any other way than OK or Cancel leaves this at None.
        /// </summary>
        private BLShared.UIStatus _CurrentStatus = BLShared.UIStatus.None;
        private Sensor.Sensor _Sensor;
        /// <summary>
        /// Entry i of lstAlarms is the name of _Alarms[i]. Both are filled in the same loop, so
        /// their order must stay the same.
        /// </summary>
        private List<Alarm> _Alarms = new List<Alarm>();
        /// <summary>
        /// Entry i of cboReference describes _References[i]. Both are replaced together whenever
        /// the trigger field changes.
        /// </summary>
        private List<AlarmReferenceView> _References = new List<AlarmReferenceView>();

        #endregion

        public frmAlarm(string[] CategoryIDs, AlarmBusinessLogic.AlarmUIModes Mode)
        {
            _CategoryIDs = CategoryIDs;
            _Mode = Mode;
            // InitializeComponent must run before ApplyTexts, which sets texts and layout on the
            // controls; ApplyTexts also reads _Mode, so _Mode is assigned first.
            InitializeComponent();
            ApplyTexts();
        }

        #region Properties

        public BLShared.UIStatus CurrentStatus
        {
            get { return _CurrentStatus; }
        }

        #endregion

        #region Event Handlers

        private void frmAlarm_Load(object sender, EventArgs e)
        {
            try
            {
                // The sensor comes from the first category only, and later lookups use it
                // (_Sensor.SoftID in the reference query, AlarmSensor in BuildAlarm).
                MeasurementNode Category = new NodeBusinessLogic().RetrieveCategory(Convert.ToInt32(_CategoryIDs[0]));
                _Sensor = Category.CategoryDetail.CategorySensor;
                txtSensor.Text = _Sensor.SensorName + " (" + _Sensor.SoftID + ")";
                // The offered fields depend on the sensor group. Each item keeps the enum value
                // next to its display name.
                foreach (AlarmBusinessLogic.FieldsOnTrigger Field in TriggerFields(_Sensor.SensorGroupType))
                {
                    cboTrigger.Items.Add(new ListItem(TriggerName(Field), Field));
                }
                // Every branch of TriggerFields returns at least one field, so index 0 always
                // exists, and SelectedField can rely on a selected item from here on.
                cboTrigger.SelectedIndex = 0;

                if (_Mode == AlarmBusinessLogic.AlarmUIModes.AttachAlarm)
                {
                    // In attach mode the editor only displays the chosen alarm, so the whole panel
                    // is disabled.
                    pnlEditor.Enabled = false;
                    _Alarms = _AlarmManager.RetrieveAlarmsByCategoryID(Convert.ToInt32(_CategoryIDs[0]));
                    foreach (Alarm CurAlarm in _Alarms)
                    {
                        // ShowAlarm expects display units, so each alarm goes through ConvertValue
                        // before it is listed and shown.
                        _AlarmManager.ConvertValue(CurAlarm, false);
                        lstAlarms.Items.Add(CurAlarm.AlarmName);
                    }
                    if (lstAlarms.Items.Count > 0)
                    {
                        // Selecting the first alarm shows it in the editor. With an empty list the
                        // editor keeps its defaults, and OK warns that nothing is selected.
                        lstAlarms.SelectedIndex = 0;
                    }
                }
                else
                {
                    // A new alarm starts with absolute mode ticked, so at least one mode is chosen
                    // by default.
                    chkAbsolute.Checked = true;
                }
                // Called directly so the fields' enabled states match the check boxes, whichever
                // mode the form is in.
                chkMode_CheckedChanged(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                // On failure the form stays open with whatever was filled before the exception.
                Log.Instance.LogMsg(ex.Message, Log.Level.Error);
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lstAlarms_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 while the selection is cleared, and _Alarms must not be indexed
            // with it.
            if (lstAlarms.SelectedIndex >= 0)
            {
                ShowAlarm(_Alarms[lstAlarms.SelectedIndex]);
            }
        }

        /// <summary>
        /// The references depend on the field, so they are read again when it changes.
        /// </summary>
        private void cboTrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The combo is cleared before it is refilled so entries do not build up, which
                // also drops any reference that was selected.
                cboReference.Items.Clear();
                // If Load failed before _Sensor was set, this line throws, and the catch below
                // reports it.
                _References = _AlarmManager.RetrieveAlarmReferenceViews(SelectedField(), _Sensor.SoftID);
                foreach (AlarmReferenceView Reference in _References)
                {
                    cboReference.Items.Add(Reference.PointName + "  " + Reference.MeasurementDate + "  " + Reference.ReferenceValue);
                }
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg(ex.Message, Log.Level.Error);
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A mode's fields can be filled only while its box is ticked; the reference only when
        /// the relative mode compares with it.
        /// </summary>
        private void chkMode_CheckedChanged(object sender, EventArgs e)
        {
            // Each group's own check box stays enabled so the mode can be ticked again. Every
            // other control in the group follows it.
            foreach (Control Field in grpSafe.Controls)
                if (Field != chkSafe) Field.Enabled = chkSafe.Checked;
            foreach (Control Field in grpAbsolute.Controls)
                if (Field != chkAbsolute) Field.Enabled = chkAbsolute.Checked;
            foreach (Control Field in grpRelative.Controls)
                if (Field != chkRelative) Field.Enabled = chkRelative.Checked;
            // Set after the loops so it overrides whatever they gave the reference combo. The
            // comparison relies on cboCompare's items being in RelativeModes order: with Relative
            // ticked it is enabled only while the second entry (ReferenceValue) is chosen.
            cboReference.Enabled = chkRelative.Checked && cboCompare.SelectedIndex == (int)AlarmBusinessLogic.RelativeModes.ReferenceValue;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            try
            {
                int AlarmID;
                if (_Mode == AlarmBusinessLogic.AlarmUIModes.AttachAlarm)
                {
                    // Without a selected alarm there is nothing to attach, so the form stays open
                    // after the warning.
                    if (lstAlarms.SelectedIndex < 0)
                    {
                        MessageBox.Show(_ResManager.GetString("frmAlarm_NoSelection", BLShared.CurrentUICulture), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // The stored alarm is expected to have an ID. If it does not, .Value throws
                    // and the catch reports it.
                    AlarmID = _Alarms[lstAlarms.SelectedIndex].AlarmID.Value;
                }
                else
                {
                    // A null result means BuildAlarm has already shown why, so returning keeps the
                    // form open for corrections.
                    Alarm NewAlarm = BuildAlarm();
                    if (NewAlarm == null)
                    {
                        return;
                    }
                    // The saved copy is needed because it carries the AlarmID that the new alarm
                    // lacked. A null result leaves the form open with no further message.
                    Alarm SavedAlarm = _AlarmManager.SaveAndRetrieveAlarm(NewAlarm);
                    if (SavedAlarm == null)
                    {
                        return;
                    }
                    AlarmID = SavedAlarm.AlarmID.Value;
                }

                // One call attaches the alarm to every category ID. If it returns false, the
                // status stays None and the form stays open.
                if (_AlarmManager.AttachAlarm(_CategoryIDs, AlarmID))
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

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Records the cancel so the caller can tell it apart from a completed attach.
            _CurrentStatus = BLShared.UIStatus.UserCanceled;
            this.Close();
        }

        #endregion

        #region Private Methods

        private void ApplyTexts()
        {
            bool Attach = _Mode == AlarmBusinessLogic.AlarmUIModes.AttachAlarm;
            // The title and the OK button text both depend on the mode.
            this.Text = Res(Attach ? "frmAlarm_TitleAttach" : "frmAlarm_TitleNew");
            lblAlarms.Text = Res("frmAlarm_Alarms");
            lblName.Text = Res("frmAlarm_Name");
            lblSensor.Text = Res("frmAlarm_Sensor");
            lblTrigger.Text = Res("frmAlarm_Trigger");
            chkSafe.Text = Res("frmAlarm_Safe");
            lblLower.Text = Res("frmAlarm_Lower");
            lblUpper.Text = Res("frmAlarm_Upper");
            // Both include check boxes share one text.
            chkIncludeLower.Text = chkIncludeUpper.Text = Res("frmAlarm_Include");
            chkAbsolute.Text = Res("frmAlarm_Absolute");
            lblThreshold.Text = Res("frmAlarm_Threshold");
            lblValidOn.Text = Res("frmAlarm_ValidOn");
            // The level labels use the AlarmLevels enum names as resource keys.
            lblAlert.Text = Res(AlarmBusinessLogic.AlarmLevels.Alert.ToString());
            lblWarning.Text = lblRelWarning.Text = Res(AlarmBusinessLogic.AlarmLevels.Warning.ToString());
            lblDanger.Text = lblRelDanger.Text = Res(AlarmBusinessLogic.AlarmLevels.Danger.ToString());
            chkRelative.Text = Res("frmAlarm_Relative");
            lblCompare.Text = Res("frmAlarm_CompareWith");
            lblReference.Text = Res("frmAlarm_Reference");
            lblUp.Text = Res("frmAlarm_GrowingUp");
            lblDown.Text = Res("frmAlarm_GrowingDown");
            cmdOk.Text = Res(Attach ? "frmAlarm_Attach" : "frmAlarm_SaveAttach");
            cmdCancel.Text = Res("frmAlarm_Cancel");

            foreach (ComboBox ValidOn in new ComboBox[] { cboAlertValidOn, cboWarningValidOn, cboDangerValidOn })
            {
                // Enum.GetValues lists the values in ascending order. The selected index is later
                // cast back to AlarmBusinessLogic.ValidOn, so this order has to match the enum.
                foreach (AlarmBusinessLogic.ValidOn Value in Enum.GetValues(typeof(AlarmBusinessLogic.ValidOn)))
                    ValidOn.Items.Add(Res("frmAlarm_ValidOn_" + Value));
                ValidOn.SelectedIndex = 0;
            }
            // In the order of AlarmBusinessLogic.RelativeModes (PreviousValue has other names too).
            foreach (string Value in new string[] { "PreviousValue", "ReferenceValue", "StartingValue" })
                cboCompare.Items.Add(Res("frmAlarm_Mode_" + Value));
            // Index 0 is the first of the three relative modes listed above.
            cboCompare.SelectedIndex = 0;

            // Without the list the editor takes its place.
            if (!Attach)
            {
                // In new mode there is no alarm list, so the editor moves to the left edge. The
                // buttons and the client width shift left by the same amount, keeping the buttons
                // at the same distance from the right edge.
                lblAlarms.Visible = lstAlarms.Visible = false;
                pnlEditor.Left = 12;
                cmdOk.Left -= 212;
                cmdCancel.Left -= 212;
                this.ClientSize = new System.Drawing.Size(this.ClientSize.Width - 212, this.ClientSize.Height);
            }
        }

        private string Res(string Key)
        {
            // Every label lookup uses the current UI culture.
            return _ResManager.GetString(Key, BLShared.CurrentUICulture);
        }

        /// <summary>
        /// The fields an alarm can watch on a sensor group.
        /// </summary>
        private static AlarmBusinessLogic.FieldsOnTrigger[] TriggerFields(SensorBusinessLogic.SensorGroups Group)
        {
            // Groups not listed here fall back to the generic Value field, so the array is never
            // empty.
            switch (Group)
            {
                case SensorBusinessLogic.SensorGroups.Ultrasound:
                case SensorBusinessLogic.SensorGroups.Ultrasound_Basic:
                case SensorBusinessLogic.SensorGroups.Ultrasound_Extended:
                case SensorBusinessLogic.SensorGroups.Acoustic_Basic:
                case SensorBusinessLogic.SensorGroups.Acoustic_Extended:
                    return new AlarmBusinessLogic.FieldsOnTrigger[] { AlarmBusinessLogic.FieldsOnTrigger.USRMS, AlarmBusinessLogic.FieldsOnTrigger.USMaxRMS,
                        AlarmBusinessLogic.FieldsOnTrigger.USPeak, AlarmBusinessLogic.FieldsOnTrigger.USCrestFactor };
                case SensorBusinessLogic.SensorGroups.Accelerometer_Basic:
                case SensorBusinessLogic.SensorGroups.Accelerometer_Extended:
                    return new AlarmBusinessLogic.FieldsOnTrigger[] { AlarmBusinessLogic.FieldsOnTrigger.RMSAcceleration, AlarmBusinessLogic.FieldsOnTrigger.PeakAcceleration,
                        AlarmBusinessLogic.FieldsOnTrigger.CrestFactorAcceleration, AlarmBusinessLogic.FieldsOnTrigger.RMSSpeed };
                case SensorBusinessLogic.SensorGroups.Humidity_Temperature:
                    return new AlarmBusinessLogic.FieldsOnTrigger[] { AlarmBusinessLogic.FieldsOnTrigger.Dry, AlarmBusinessLogic.FieldsOnTrigger.RelativeHumidity };
                case SensorBusinessLogic.SensorGroups.Tempreture:
                    return new AlarmBusinessLogic.FieldsOnTrigger[] { AlarmBusinessLogic.FieldsOnTrigger.Temperature };
                case SensorBusinessLogic.SensorGroups.RPM:
                    return new AlarmBusinessLogic.FieldsOnTrigger[] { AlarmBusinessLogic.FieldsOnTrigger.RPM };
                case SensorBusinessLogic.SensorGroups.MassFlow:
                    return new AlarmBusinessLogic.FieldsOnTrigger[] { AlarmBusinessLogic.FieldsOnTrigger.MFL };
                default:
                    return new AlarmBusinessLogic.FieldsOnTrigger[] { AlarmBusinessLogic.FieldsOnTrigger.Value };
            }
        }

        /// <summary>
        /// The field's name as the alarm views show it.
        /// </summary>
        private static string TriggerName(AlarmBusinessLogic.FieldsOnTrigger Field)
        {
            // These labels are fixed English strings rather than resource lookups. Fields without
            // a case show their enum name.
            switch (Field)
            {
                case AlarmBusinessLogic.FieldsOnTrigger.RelativeHumidity: return "Relative Humidity";
                case AlarmBusinessLogic.FieldsOnTrigger.Dry: return "Dry Temperature";
                case AlarmBusinessLogic.FieldsOnTrigger.RMSAcceleration: return "Acceleration RMS";
                case AlarmBusinessLogic.FieldsOnTrigger.PeakAcceleration: return "Acceleration Peak";
                case AlarmBusinessLogic.FieldsOnTrigger.CrestFactorAcceleration: return "Acceleration Crest Factor";
                case AlarmBusinessLogic.FieldsOnTrigger.RMSSpeed: return "Velocity RMS";
                default: return Field.ToString();
            }
        }

        private AlarmBusinessLogic.FieldsOnTrigger SelectedField()
        {
            // This throws if no trigger is selected, which is why Load selects index 0 first.
            return (AlarmBusinessLogic.FieldsOnTrigger)((ListItem)cboTrigger.SelectedItem).Value;
        }

        /// <summary>
        /// Fills the editor with an alarm (in display units).
        /// </summary>
        private void ShowAlarm(Alarm CurAlarm)
        {
            txtName.Text = CurAlarm.AlarmName;
            // If the alarm's field is not offered for this sensor, the trigger selection stays as
            // it was.
            for (int i = 0; i < cboTrigger.Items.Count; i++)
                if ((AlarmBusinessLogic.FieldsOnTrigger)((ListItem)cboTrigger.Items[i]).Value == CurAlarm.TriggerField) cboTrigger.SelectedIndex = i;

            SafeModeAlarm Safe = CurAlarm.SafeModeAlarm;
            chkSafe.Checked = Safe != null;
            // A missing safe mode leaves both limit boxes blank and the include boxes unticked.
            txtLower.Text = Safe == null ? string.Empty : Format(Safe.LowerLimit);
            txtUpper.Text = Safe == null ? string.Empty : Format(Safe.UpperLimit);
            chkIncludeLower.Checked = Safe != null && Safe.IncludeLowerLimit;
            chkIncludeUpper.Checked = Safe != null && Safe.IncludeUpperLimit;

            AbsoluteModeAlarm Absolute = CurAlarm.AbsoluteModeAlarm;
            chkAbsolute.Checked = Absolute != null;
            // A missing absolute mode or level leaves the threshold blank and selects the first
            // ValidOn entry.
            ShowLevel(Absolute == null ? null : Absolute.AbsoluteAlertLevel, txtAlert, cboAlertValidOn);
            ShowLevel(Absolute == null ? null : Absolute.AbsoluteWarningLevel, txtWarning, cboWarningValidOn);
            ShowLevel(Absolute == null ? null : Absolute.AbsoluteDangerLevel, txtDanger, cboDangerValidOn);

            RelativeModeAlarm Relative = CurAlarm.RelativeModeAlarm;
            chkRelative.Checked = Relative != null;
            // The relative boxes are blanked first, so a direction this alarm lacks does not keep
            // the previous alarm's numbers.
            txtUpWarning.Text = txtUpDanger.Text = txtDownWarning.Text = txtDownDanger.Text = string.Empty;
            cboReference.SelectedIndex = -1;
            if (Relative != null)
            {
                // The enum value is used directly as the combo index, so the combo order must
                // match RelativeModes.
                cboCompare.SelectedIndex = (int)Relative.Mode;
                if (Relative.Reference != null)
                    cboReference.SelectedIndex = _References.FindIndex(delegate(AlarmReferenceView R) { return R.ReferenceID == Relative.Reference.ReferenceID; });
                foreach (RelativeLevel Level in Relative.RelativeLevels)
                {
                    // Any level that is not GrowingUp fills the GrowingDown boxes. A second level
                    // with the same direction overwrites the first.
                    bool Up = Level.LevelType == AlarmBusinessLogic.RelativeLevelTypes.GrowingUp;
                    (Up ? txtUpWarning : txtDownWarning).Text = Format(Level.WarningDifference);
                    (Up ? txtUpDanger : txtDownDanger).Text = Format(Level.DangerDifference);
                }
            }
            // Checking the boxes above changes which fields should be enabled, so the states are
            // refreshed here.
            chkMode_CheckedChanged(this, EventArgs.Empty);
        }

        private void ShowLevel(AbsoluteLevel Level, TextBox Threshold, ComboBox ValidOn)
        {
            Threshold.Text = Level == null ? string.Empty : Format(Level.ThresholdValue);
            // The stored ValidOn value becomes the combo index, which relies on the same enum
            // order as in ApplyTexts.
            ValidOn.SelectedIndex = Level == null ? 0 : (int)Level.ValidOn;
        }

        private static string Format(double? Value)
        {
            // Rounds to two decimals in the current culture. For example, 3.14159 shows as "3.14",
            // or "3,14" where the comma is the decimal separator. Null shows as an empty box.
            return Value.HasValue ? Math.Round(Value.Value, 2).ToString(BLShared.CurrentCulture) : string.Empty;
        }

        /// <summary>
        /// The alarm the editor describes, or null (after a message) when a value is not a number,
        /// no mode is chosen, or the reference is missing. Limits left empty stay null.
        /// </summary>
        private Alarm BuildAlarm()
        {
            // Values[i] holds the number from Boxes[i]: 0–1 are the safe limits, 2–4 are the
            // absolute thresholds, 5–6 are the growing-up warning and danger differences, and 7–8
            // are the growing-down ones.
            double?[] Values = new double?[9];
            TextBox[] Boxes = { txtLower, txtUpper, txtAlert, txtWarning, txtDanger, txtUpWarning, txtUpDanger, txtDownWarning, txtDownDanger };
            for (int i = 0; i < Boxes.Length; i++)
            {
                // Disabled boxes belong to unticked modes, so any old text in them is ignored.
                // Blank boxes stay null.
                if (!Boxes[i].Enabled || Boxes[i].Text.Trim().Length == 0)
                    continue;
                double Parsed;
                // NumberStyles.Float does not allow thousands separators, so under en-US "1,000.5"
                // is rejected while "1000.5" and "1e3" parse. The first bad box gets focus and
                // nothing is built.
                if (!double.TryParse(Boxes[i].Text.Trim(), NumberStyles.Float, BLShared.CurrentCulture, out Parsed))
                {
                    MessageBox.Show(Res("frmAlarm_NotANumber"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Boxes[i].Focus();
                    return null;
                }
                Values[i] = Parsed;
            }
            // The level of a point reads both differences of a direction.
            for (int i = 5; i < 9; i += 2)
            {
                // The loop checks the pairs (5,6) and (7,8). If only one of a pair is filled, the
                // empty one gets focus. For example, with an up warning of 10 and a blank up
                // danger, box 6 is focused.
                if (Values[i].HasValue != Values[i + 1].HasValue)
                {
                    MessageBox.Show(Res("frmAlarm_BothDifferences"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Boxes[Values[i].HasValue ? i + 1 : i].Focus();
                    return null;
                }
            }
            // This check runs only after parsing, so a bad number is reported before a missing
            // mode.
            if (!chkSafe.Checked && !chkAbsolute.Checked && !chkRelative.Checked)
            {
                MessageBox.Show(Res("frmAlarm_NoMode"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            Alarm NewAlarm = new Alarm();
            // The name is trimmed, and an empty name is not rejected here.
            NewAlarm.AlarmName = txtName.Text.Trim();
            NewAlarm.TriggerField = SelectedField();
            NewAlarm.AlarmSensor = _Sensor;
            if (chkSafe.Checked)
            {
                NewAlarm.SafeModeAlarm = new SafeModeAlarm();
                // Either limit may be null when its box was left blank.
                NewAlarm.SafeModeAlarm.LowerLimit = Values[0];
                NewAlarm.SafeModeAlarm.UpperLimit = Values[1];
                NewAlarm.SafeModeAlarm.IncludeLowerLimit = chkIncludeLower.Checked;
                NewAlarm.SafeModeAlarm.IncludeUpperLimit = chkIncludeUpper.Checked;
            }
            if (chkAbsolute.Checked)
            {
                NewAlarm.AbsoluteModeAlarm = new AbsoluteModeAlarm();
                // Thresholds left blank add no level, so an absolute mode can be saved with no
                // levels at all.
                AddLevel(NewAlarm.AbsoluteModeAlarm, AlarmBusinessLogic.AlarmLevels.Alert, Values[2], cboAlertValidOn);
                AddLevel(NewAlarm.AbsoluteModeAlarm, AlarmBusinessLogic.AlarmLevels.Warning, Values[3], cboWarningValidOn);
                AddLevel(NewAlarm.AbsoluteModeAlarm, AlarmBusinessLogic.AlarmLevels.Danger, Values[4], cboDangerValidOn);
            }
            if (chkRelative.Checked)
            {
                NewAlarm.RelativeModeAlarm = new RelativeModeAlarm();
                // The combo index is cast to the enum, just as ShowAlarm does the reverse.
                NewAlarm.RelativeModeAlarm.Mode = (AlarmBusinessLogic.RelativeModes)cboCompare.SelectedIndex;
                if (NewAlarm.RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.ReferenceValue)
                {
                    // A reference is required only when comparing with a reference value. The
                    // other modes ignore cboReference.
                    if (cboReference.SelectedIndex < 0)
                    {
                        MessageBox.Show(Res("frmAlarm_NoReference"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return null;
                    }
                    // The full reference is fetched by trigger field and ID. This relies on
                    // _References still belonging to the selected field.
                    NewAlarm.RelativeModeAlarm.Reference = _AlarmManager.RetrieveAlarmReference(NewAlarm.TriggerField, _References[cboReference.SelectedIndex].ReferenceID.Value);
                }
                // The pair check above guarantees that each direction has both differences or
                // neither.
                AddLevel(NewAlarm.RelativeModeAlarm, AlarmBusinessLogic.RelativeLevelTypes.GrowingUp, Values[5], Values[6]);
                AddLevel(NewAlarm.RelativeModeAlarm, AlarmBusinessLogic.RelativeLevelTypes.GrowingDown, Values[7], Values[8]);
            }
            return NewAlarm;
        }

        private void AddLevel(AbsoluteModeAlarm Absolute, AlarmBusinessLogic.AlarmLevels Level, double? Threshold, ComboBox ValidOn)
        {
            // A null threshold adds no level.
            if (Threshold.HasValue)
            {
                AbsoluteLevel NewLevel = new AbsoluteLevel();
                // The level object comes from the business logic by its enum value, and is not
                // created here.
                NewLevel.AbsoluteAlarmLevel = _AlarmManager.RetrieveAlarmLevel(Level);
                NewLevel.ThresholdValue = Threshold;
                // The ValidOn combo's index is cast to the enum, which relies on the order filled
                // in ApplyTexts.
                NewLevel.ValidOn = (AlarmBusinessLogic.ValidOn)ValidOn.SelectedIndex;
                Absolute.AbsoluteLevels.Add(NewLevel);
            }
        }

        private static void AddLevel(RelativeModeAlarm Relative, AlarmBusinessLogic.RelativeLevelTypes Type, double? Warning, double? Danger)
        {
            // A level is added when either difference is set. After BuildAlarm's pair check, that
            // means both are set.
            if (Warning.HasValue || Danger.HasValue)
            {
                RelativeLevel NewLevel = new RelativeLevel();
                NewLevel.LevelType = Type;
                NewLevel.WarningDifference = Warning;
                NewLevel.DangerDifference = Danger;
                Relative.RelativeLevels.Add(NewLevel);
            }
        }

        /// <summary>A combo box entry: its text and the value it stands for.</summary>
        private class ListItem
        {
            public readonly string Name;
            /// <summary>
            /// Holds the boxed FieldsOnTrigger, which SelectedField and ShowAlarm read back by
            /// casting.
            /// </summary>
            public readonly object Value;

            public ListItem(string Name, object Value)
            {
                this.Name = Name;
                this.Value = Value;
            }

            public override string ToString()
            {
                // The combo box shows this text, so each entry displays the field name while Value
                // keeps the enum.
                return Name;
            }
        }

        #endregion
    }
}
