namespace UltraWave_Suite.Narration
{
    partial class frmEventType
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

        #region "WINDOWS FORM DESIGNER CODE"

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEventType));
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkEventTypeActive = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtEventTypeMessage = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.cmdSave = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEventTypeActive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEventTypeMessage)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.chkEventTypeActive);
            this.ultraGroupBox1.Controls.Add(this.txtEventTypeMessage);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            // 
            // chkEventTypeActive
            // 
            this.chkEventTypeActive.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003Button;
            this.chkEventTypeActive.Checked = true;
            this.chkEventTypeActive.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.chkEventTypeActive, "chkEventTypeActive");
            this.chkEventTypeActive.Name = "chkEventTypeActive";
            this.chkEventTypeActive.CheckedChanged += new System.EventHandler(this.ValueChanged);
            // 
            // txtEventTypeMessage
            // 
            this.txtEventTypeMessage.BorderStyle = Infragistics.Win.UIElementBorderStyle.FixedSingle;
            this.txtEventTypeMessage.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            resources.ApplyResources(this.txtEventTypeMessage, "txtEventTypeMessage");
            this.txtEventTypeMessage.MaxLength = 30;
            this.txtEventTypeMessage.Name = "txtEventTypeMessage";
            this.txtEventTypeMessage.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // ultraLabel1
            // 
            resources.ApplyResources(this.ultraLabel1, "ultraLabel1");
            this.ultraLabel1.Name = "ultraLabel1";
            // 
            // cmdSave
            // 
            this.cmdSave.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003Button;
            resources.ApplyResources(this.cmdSave, "cmdSave");
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // frmEventType
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.ultraGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEventType";
            this.Load += new System.EventHandler(this.frmEventType_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmEventType_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmEventType_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEventTypeActive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEventTypeMessage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEventTypeMessage;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEventTypeActive;
        private Infragistics.Win.Misc.UltraButton cmdSave;
    }
}
