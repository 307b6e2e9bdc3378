namespace UltraWave_Suite.Alarm
{
    partial class frmAlarm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblAlarms = new System.Windows.Forms.Label();
            this.lstAlarms = new System.Windows.Forms.ListBox();
            this.pnlEditor = new System.Windows.Forms.Panel();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblSensor = new System.Windows.Forms.Label();
            this.txtSensor = new System.Windows.Forms.TextBox();
            this.lblTrigger = new System.Windows.Forms.Label();
            this.cboTrigger = new System.Windows.Forms.ComboBox();
            this.grpSafe = new System.Windows.Forms.GroupBox();
            this.chkSafe = new System.Windows.Forms.CheckBox();
            this.lblLower = new System.Windows.Forms.Label();
            this.txtLower = new System.Windows.Forms.TextBox();
            this.chkIncludeLower = new System.Windows.Forms.CheckBox();
            this.lblUpper = new System.Windows.Forms.Label();
            this.txtUpper = new System.Windows.Forms.TextBox();
            this.chkIncludeUpper = new System.Windows.Forms.CheckBox();
            this.grpAbsolute = new System.Windows.Forms.GroupBox();
            this.chkAbsolute = new System.Windows.Forms.CheckBox();
            this.lblThreshold = new System.Windows.Forms.Label();
            this.lblValidOn = new System.Windows.Forms.Label();
            this.lblAlert = new System.Windows.Forms.Label();
            this.txtAlert = new System.Windows.Forms.TextBox();
            this.cboAlertValidOn = new System.Windows.Forms.ComboBox();
            this.lblWarning = new System.Windows.Forms.Label();
            this.txtWarning = new System.Windows.Forms.TextBox();
            this.cboWarningValidOn = new System.Windows.Forms.ComboBox();
            this.lblDanger = new System.Windows.Forms.Label();
            this.txtDanger = new System.Windows.Forms.TextBox();
            this.cboDangerValidOn = new System.Windows.Forms.ComboBox();
            this.grpRelative = new System.Windows.Forms.GroupBox();
            this.chkRelative = new System.Windows.Forms.CheckBox();
            this.lblCompare = new System.Windows.Forms.Label();
            this.cboCompare = new System.Windows.Forms.ComboBox();
            this.lblReference = new System.Windows.Forms.Label();
            this.cboReference = new System.Windows.Forms.ComboBox();
            this.lblRelWarning = new System.Windows.Forms.Label();
            this.lblRelDanger = new System.Windows.Forms.Label();
            this.lblUp = new System.Windows.Forms.Label();
            this.txtUpWarning = new System.Windows.Forms.TextBox();
            this.txtUpDanger = new System.Windows.Forms.TextBox();
            this.lblDown = new System.Windows.Forms.Label();
            this.txtDownWarning = new System.Windows.Forms.TextBox();
            this.txtDownDanger = new System.Windows.Forms.TextBox();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.pnlEditor.SuspendLayout();
            this.grpSafe.SuspendLayout();
            this.grpAbsolute.SuspendLayout();
            this.grpRelative.SuspendLayout();
            this.SuspendLayout();
            //
            // lblAlarms, lstAlarms
            //
            this.lblAlarms.Location = new System.Drawing.Point(12, 12);
            this.lblAlarms.Size = new System.Drawing.Size(200, 18);
            this.lstAlarms.Location = new System.Drawing.Point(12, 32);
            this.lstAlarms.Size = new System.Drawing.Size(200, 440);
            this.lstAlarms.IntegralHeight = false;
            this.lstAlarms.SelectedIndexChanged += new System.EventHandler(this.lstAlarms_SelectedIndexChanged);
            //
            // pnlEditor
            //
            this.pnlEditor.Location = new System.Drawing.Point(224, 8);
            this.pnlEditor.Size = new System.Drawing.Size(460, 468);
            this.pnlEditor.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.lblName, this.txtName, this.lblSensor, this.txtSensor, this.lblTrigger, this.cboTrigger,
                this.grpSafe, this.grpAbsolute, this.grpRelative });
            this.lblName.Location = new System.Drawing.Point(4, 7);
            this.lblName.Size = new System.Drawing.Size(100, 18);
            this.txtName.Location = new System.Drawing.Point(110, 4);
            this.txtName.Size = new System.Drawing.Size(340, 20);
            this.txtName.MaxLength = 50;
            this.lblSensor.Location = new System.Drawing.Point(4, 35);
            this.lblSensor.Size = new System.Drawing.Size(100, 18);
            this.txtSensor.Location = new System.Drawing.Point(110, 32);
            this.txtSensor.Size = new System.Drawing.Size(340, 20);
            this.txtSensor.ReadOnly = true;
            this.txtSensor.TabStop = false;
            this.lblTrigger.Location = new System.Drawing.Point(4, 63);
            this.lblTrigger.Size = new System.Drawing.Size(100, 18);
            this.cboTrigger.Location = new System.Drawing.Point(110, 60);
            this.cboTrigger.Size = new System.Drawing.Size(200, 21);
            this.cboTrigger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTrigger.SelectedIndexChanged += new System.EventHandler(this.cboTrigger_SelectedIndexChanged);
            //
            // grpSafe
            //
            this.grpSafe.Location = new System.Drawing.Point(4, 92);
            this.grpSafe.Size = new System.Drawing.Size(446, 78);
            this.grpSafe.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.chkSafe, this.lblLower, this.txtLower, this.chkIncludeLower, this.lblUpper, this.txtUpper, this.chkIncludeUpper });
            this.chkSafe.Location = new System.Drawing.Point(10, 0);
            this.chkSafe.Size = new System.Drawing.Size(150, 18);
            this.chkSafe.CheckedChanged += new System.EventHandler(this.chkMode_CheckedChanged);
            this.lblLower.Location = new System.Drawing.Point(10, 25);
            this.lblLower.Size = new System.Drawing.Size(96, 18);
            this.txtLower.Location = new System.Drawing.Point(106, 22);
            this.txtLower.Size = new System.Drawing.Size(100, 20);
            this.chkIncludeLower.Location = new System.Drawing.Point(220, 23);
            this.chkIncludeLower.Size = new System.Drawing.Size(200, 18);
            this.lblUpper.Location = new System.Drawing.Point(10, 51);
            this.lblUpper.Size = new System.Drawing.Size(96, 18);
            this.txtUpper.Location = new System.Drawing.Point(106, 48);
            this.txtUpper.Size = new System.Drawing.Size(100, 20);
            this.chkIncludeUpper.Location = new System.Drawing.Point(220, 49);
            this.chkIncludeUpper.Size = new System.Drawing.Size(200, 18);
            //
            // grpAbsolute
            //
            this.grpAbsolute.Location = new System.Drawing.Point(4, 178);
            this.grpAbsolute.Size = new System.Drawing.Size(446, 118);
            this.grpAbsolute.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.chkAbsolute, this.lblThreshold, this.lblValidOn, this.lblAlert, this.txtAlert, this.cboAlertValidOn,
                this.lblWarning, this.txtWarning, this.cboWarningValidOn, this.lblDanger, this.txtDanger, this.cboDangerValidOn });
            this.chkAbsolute.Location = new System.Drawing.Point(10, 0);
            this.chkAbsolute.Size = new System.Drawing.Size(150, 18);
            this.chkAbsolute.CheckedChanged += new System.EventHandler(this.chkMode_CheckedChanged);
            this.lblThreshold.Location = new System.Drawing.Point(106, 20);
            this.lblThreshold.Size = new System.Drawing.Size(100, 16);
            this.lblValidOn.Location = new System.Drawing.Point(220, 20);
            this.lblValidOn.Size = new System.Drawing.Size(150, 16);
            this.lblAlert.Location = new System.Drawing.Point(10, 41);
            this.lblAlert.Size = new System.Drawing.Size(96, 18);
            this.txtAlert.Location = new System.Drawing.Point(106, 38);
            this.txtAlert.Size = new System.Drawing.Size(100, 20);
            this.cboAlertValidOn.Location = new System.Drawing.Point(220, 38);
            this.cboAlertValidOn.Size = new System.Drawing.Size(150, 21);
            this.cboAlertValidOn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lblWarning.Location = new System.Drawing.Point(10, 67);
            this.lblWarning.Size = new System.Drawing.Size(96, 18);
            this.txtWarning.Location = new System.Drawing.Point(106, 64);
            this.txtWarning.Size = new System.Drawing.Size(100, 20);
            this.cboWarningValidOn.Location = new System.Drawing.Point(220, 64);
            this.cboWarningValidOn.Size = new System.Drawing.Size(150, 21);
            this.cboWarningValidOn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lblDanger.Location = new System.Drawing.Point(10, 93);
            this.lblDanger.Size = new System.Drawing.Size(96, 18);
            this.txtDanger.Location = new System.Drawing.Point(106, 90);
            this.txtDanger.Size = new System.Drawing.Size(100, 20);
            this.cboDangerValidOn.Location = new System.Drawing.Point(220, 90);
            this.cboDangerValidOn.Size = new System.Drawing.Size(150, 21);
            this.cboDangerValidOn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            //
            // grpRelative
            //
            this.grpRelative.Location = new System.Drawing.Point(4, 304);
            this.grpRelative.Size = new System.Drawing.Size(446, 156);
            this.grpRelative.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.chkRelative, this.lblCompare, this.cboCompare, this.lblReference, this.cboReference, this.lblRelWarning,
                this.lblRelDanger, this.lblUp, this.txtUpWarning, this.txtUpDanger, this.lblDown, this.txtDownWarning, this.txtDownDanger });
            this.chkRelative.Location = new System.Drawing.Point(10, 0);
            this.chkRelative.Size = new System.Drawing.Size(150, 18);
            this.chkRelative.CheckedChanged += new System.EventHandler(this.chkMode_CheckedChanged);
            this.lblCompare.Location = new System.Drawing.Point(10, 25);
            this.lblCompare.Size = new System.Drawing.Size(96, 18);
            this.cboCompare.Location = new System.Drawing.Point(106, 22);
            this.cboCompare.Size = new System.Drawing.Size(200, 21);
            this.cboCompare.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCompare.SelectedIndexChanged += new System.EventHandler(this.chkMode_CheckedChanged);
            this.lblReference.Location = new System.Drawing.Point(10, 52);
            this.lblReference.Size = new System.Drawing.Size(96, 18);
            this.cboReference.Location = new System.Drawing.Point(106, 49);
            this.cboReference.Size = new System.Drawing.Size(330, 21);
            this.cboReference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lblRelWarning.Location = new System.Drawing.Point(106, 78);
            this.lblRelWarning.Size = new System.Drawing.Size(100, 16);
            this.lblRelDanger.Location = new System.Drawing.Point(220, 78);
            this.lblRelDanger.Size = new System.Drawing.Size(100, 16);
            this.lblUp.Location = new System.Drawing.Point(10, 99);
            this.lblUp.Size = new System.Drawing.Size(96, 18);
            this.txtUpWarning.Location = new System.Drawing.Point(106, 96);
            this.txtUpWarning.Size = new System.Drawing.Size(100, 20);
            this.txtUpDanger.Location = new System.Drawing.Point(220, 96);
            this.txtUpDanger.Size = new System.Drawing.Size(100, 20);
            this.lblDown.Location = new System.Drawing.Point(10, 125);
            this.lblDown.Size = new System.Drawing.Size(96, 18);
            this.txtDownWarning.Location = new System.Drawing.Point(106, 122);
            this.txtDownWarning.Size = new System.Drawing.Size(100, 20);
            this.txtDownDanger.Location = new System.Drawing.Point(220, 122);
            this.txtDownDanger.Size = new System.Drawing.Size(100, 20);
            //
            // cmdOk, cmdCancel
            //
            this.cmdOk.Location = new System.Drawing.Point(464, 486);
            this.cmdOk.Size = new System.Drawing.Size(110, 26);
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            this.cmdCancel.Location = new System.Drawing.Point(584, 486);
            this.cmdCancel.Size = new System.Drawing.Size(100, 26);
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            //
            // frmAlarm
            //
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(696, 524);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblAlarms, this.lstAlarms, this.pnlEditor, this.cmdOk, this.cmdCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAlarm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmAlarm_Load);
            this.grpRelative.ResumeLayout(false);
            this.grpAbsolute.ResumeLayout(false);
            this.grpSafe.ResumeLayout(false);
            this.pnlEditor.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblAlarms;
        private System.Windows.Forms.ListBox lstAlarms;
        private System.Windows.Forms.Panel pnlEditor;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblSensor;
        private System.Windows.Forms.TextBox txtSensor;
        private System.Windows.Forms.Label lblTrigger;
        private System.Windows.Forms.ComboBox cboTrigger;
        private System.Windows.Forms.GroupBox grpSafe;
        private System.Windows.Forms.CheckBox chkSafe;
        private System.Windows.Forms.Label lblLower;
        private System.Windows.Forms.TextBox txtLower;
        private System.Windows.Forms.CheckBox chkIncludeLower;
        private System.Windows.Forms.Label lblUpper;
        private System.Windows.Forms.TextBox txtUpper;
        private System.Windows.Forms.CheckBox chkIncludeUpper;
        private System.Windows.Forms.GroupBox grpAbsolute;
        private System.Windows.Forms.CheckBox chkAbsolute;
        private System.Windows.Forms.Label lblThreshold;
        private System.Windows.Forms.Label lblValidOn;
        private System.Windows.Forms.Label lblAlert;
        private System.Windows.Forms.TextBox txtAlert;
        private System.Windows.Forms.ComboBox cboAlertValidOn;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.TextBox txtWarning;
        private System.Windows.Forms.ComboBox cboWarningValidOn;
        private System.Windows.Forms.Label lblDanger;
        private System.Windows.Forms.TextBox txtDanger;
        private System.Windows.Forms.ComboBox cboDangerValidOn;
        private System.Windows.Forms.GroupBox grpRelative;
        private System.Windows.Forms.CheckBox chkRelative;
        private System.Windows.Forms.Label lblCompare;
        private System.Windows.Forms.ComboBox cboCompare;
        private System.Windows.Forms.Label lblReference;
        private System.Windows.Forms.ComboBox cboReference;
        private System.Windows.Forms.Label lblRelWarning;
        private System.Windows.Forms.Label lblRelDanger;
        private System.Windows.Forms.Label lblUp;
        private System.Windows.Forms.TextBox txtUpWarning;
        private System.Windows.Forms.TextBox txtUpDanger;
        private System.Windows.Forms.Label lblDown;
        private System.Windows.Forms.TextBox txtDownWarning;
        private System.Windows.Forms.TextBox txtDownDanger;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
    }
}
