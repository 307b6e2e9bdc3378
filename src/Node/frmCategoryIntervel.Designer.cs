namespace UltraWave_Suite.Node
{
    partial class frmCategoryIntervel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCategoryIntervel));
            this.lblIntervel = new System.Windows.Forms.Label();
            this.nudIntervel = new System.Windows.Forms.NumericUpDown();
            this.cboIntervelType = new System.Windows.Forms.ComboBox();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudIntervel)).BeginInit();
            this.SuspendLayout();
            //
            // lblIntervel
            //
            resources.ApplyResources(this.lblIntervel, "lblIntervel");
            this.lblIntervel.Name = "lblIntervel";
            //
            // nudIntervel
            //
            this.nudIntervel.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudIntervel.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.nudIntervel.Value = new decimal(new int[] { 1, 0, 0, 0 });
            resources.ApplyResources(this.nudIntervel, "nudIntervel");
            this.nudIntervel.Name = "nudIntervel";
            //
            // cboIntervelType
            //
            this.cboIntervelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboIntervelType, "cboIntervelType");
            this.cboIntervelType.Name = "cboIntervelType";
            //
            // cmdOk
            //
            resources.ApplyResources(this.cmdOk, "cmdOk");
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            //
            // cmdCancel
            //
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            //
            // frmCategoryIntervel
            //
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblIntervel);
            this.Controls.Add(this.nudIntervel);
            this.Controls.Add(this.cboIntervelType);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCategoryIntervel";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.nudIntervel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblIntervel;
        private System.Windows.Forms.NumericUpDown nudIntervel;
        private System.Windows.Forms.ComboBox cboIntervelType;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
    }
}
