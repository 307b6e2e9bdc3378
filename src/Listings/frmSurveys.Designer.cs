namespace UltraWave_Suite.Listings
{
    partial class frmSurveys
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSurveys));
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdClose = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkShowSenSettings = new System.Windows.Forms.CheckBox();
            this.chkShowSensors = new System.Windows.Forms.CheckBox();
            this.optClipboard = new System.Windows.Forms.RadioButton();
            this.optReport = new System.Windows.Forms.RadioButton();
            this.optXML = new System.Windows.Forms.RadioButton();
            this.optText = new System.Windows.Forms.RadioButton();
            this.chkShowIntervels = new System.Windows.Forms.CheckBox();
            this.lstLists = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdOk
            // 
            resources.ApplyResources(this.cmdOk, "cmdOk");
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // cmdClose
            // 
            resources.ApplyResources(this.cmdClose, "cmdClose");
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkShowSenSettings);
            this.groupBox1.Controls.Add(this.chkShowSensors);
            this.groupBox1.Controls.Add(this.optClipboard);
            this.groupBox1.Controls.Add(this.optReport);
            this.groupBox1.Controls.Add(this.optXML);
            this.groupBox1.Controls.Add(this.optText);
            this.groupBox1.Controls.Add(this.chkShowIntervels);
            this.groupBox1.Controls.Add(this.lstLists);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // chkShowSenSettings
            // 
            resources.ApplyResources(this.chkShowSenSettings, "chkShowSenSettings");
            this.chkShowSenSettings.Checked = true;
            this.chkShowSenSettings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowSenSettings.Name = "chkShowSenSettings";
            this.chkShowSenSettings.UseVisualStyleBackColor = true;
            // 
            // chkShowSensors
            // 
            resources.ApplyResources(this.chkShowSensors, "chkShowSensors");
            this.chkShowSensors.Checked = true;
            this.chkShowSensors.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowSensors.Name = "chkShowSensors";
            this.chkShowSensors.UseVisualStyleBackColor = true;
            // 
            // optClipboard
            // 
            resources.ApplyResources(this.optClipboard, "optClipboard");
            this.optClipboard.Name = "optClipboard";
            this.optClipboard.UseVisualStyleBackColor = true;
            // 
            // optReport
            // 
            resources.ApplyResources(this.optReport, "optReport");
            this.optReport.Checked = true;
            this.optReport.Name = "optReport";
            this.optReport.TabStop = true;
            this.optReport.UseVisualStyleBackColor = true;
            // 
            // optXML
            // 
            resources.ApplyResources(this.optXML, "optXML");
            this.optXML.Name = "optXML";
            this.optXML.UseVisualStyleBackColor = true;
            // 
            // optText
            // 
            resources.ApplyResources(this.optText, "optText");
            this.optText.Name = "optText";
            this.optText.UseVisualStyleBackColor = true;
            // 
            // chkShowIntervels
            // 
            resources.ApplyResources(this.chkShowIntervels, "chkShowIntervels");
            this.chkShowIntervels.Checked = true;
            this.chkShowIntervels.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowIntervels.Name = "chkShowIntervels";
            this.chkShowIntervels.UseVisualStyleBackColor = true;
            // 
            // lstLists
            // 
            this.lstLists.CheckBoxes = true;
            this.lstLists.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lstLists.FullRowSelect = true;
            resources.ApplyResources(this.lstLists, "lstLists");
            this.lstLists.Name = "lstLists";
            this.lstLists.UseCompatibleStateImageBehavior = false;
            this.lstLists.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // frmSurveys
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSurveys";
            this.Load += new System.EventHandler(this.frmSurveys_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmSurveys_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdClose;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkShowSenSettings;
        private System.Windows.Forms.CheckBox chkShowSensors;
        private System.Windows.Forms.RadioButton optClipboard;
        private System.Windows.Forms.RadioButton optReport;
        private System.Windows.Forms.RadioButton optXML;
        private System.Windows.Forms.RadioButton optText;
        private System.Windows.Forms.CheckBox chkShowIntervels;
        private System.Windows.Forms.ListView lstLists;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.SaveFileDialog SaveFileDialog;
    }
}
