namespace UltraWave_Suite.MeasurementParameter
{
    public partial class frmMesParameter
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
            this.lblTemperature = new System.Windows.Forms.Label();
            this.cboTemperature = new System.Windows.Forms.ComboBox();
            this.lblGreaseHalfStroke = new System.Windows.Forms.Label();
            this.txtGreaseHalfStroke = new System.Windows.Forms.TextBox();
            this.lblPaperSize = new System.Windows.Forms.Label();
            this.cboPaperSize = new System.Windows.Forms.ComboBox();
            this.cmdSave = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTemperature
            // 
            this.lblTemperature.Location = new System.Drawing.Point(12, 15);
            this.lblTemperature.Name = "lblTemperature";
            this.lblTemperature.Size = new System.Drawing.Size(190, 20);
            this.lblTemperature.Text = "Temperature unit";
            // 
            // cboTemperature
            // 
            this.cboTemperature.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTemperature.Location = new System.Drawing.Point(210, 12);
            this.cboTemperature.Name = "cboTemperature";
            this.cboTemperature.Size = new System.Drawing.Size(120, 21);
            this.cboTemperature.TabIndex = 0;
            // 
            // lblGreaseHalfStroke
            // 
            this.lblGreaseHalfStroke.Location = new System.Drawing.Point(12, 48);
            this.lblGreaseHalfStroke.Name = "lblGreaseHalfStroke";
            this.lblGreaseHalfStroke.Size = new System.Drawing.Size(190, 20);
            this.lblGreaseHalfStroke.Text = "Grease per half stroke (g)";
            // 
            // txtGreaseHalfStroke
            // 
            this.txtGreaseHalfStroke.Location = new System.Drawing.Point(210, 45);
            this.txtGreaseHalfStroke.Name = "txtGreaseHalfStroke";
            this.txtGreaseHalfStroke.Size = new System.Drawing.Size(120, 20);
            this.txtGreaseHalfStroke.TabIndex = 1;
            // 
            // lblPaperSize
            // 
            this.lblPaperSize.Location = new System.Drawing.Point(12, 81);
            this.lblPaperSize.Name = "lblPaperSize";
            this.lblPaperSize.Size = new System.Drawing.Size(190, 20);
            this.lblPaperSize.Text = "Report paper size";
            // 
            // cboPaperSize
            // 
            this.cboPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPaperSize.Location = new System.Drawing.Point(210, 78);
            this.cboPaperSize.Name = "cboPaperSize";
            this.cboPaperSize.Size = new System.Drawing.Size(120, 21);
            this.cboPaperSize.TabIndex = 2;
            // 
            // cmdSave
            // 
            this.cmdSave.Location = new System.Drawing.Point(174, 116);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(75, 25);
            this.cmdSave.TabIndex = 3;
            this.cmdSave.Text = "Save";
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(255, 116);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 25);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // frmMesParameter
            // 
            this.AcceptButton = this.cmdSave;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(344, 153);
            this.Controls.Add(this.lblTemperature);
            this.Controls.Add(this.cboTemperature);
            this.Controls.Add(this.lblGreaseHalfStroke);
            this.Controls.Add(this.txtGreaseHalfStroke);
            this.Controls.Add(this.lblPaperSize);
            this.Controls.Add(this.cboPaperSize);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMesParameter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Measurement Parameters";
            this.Load += new System.EventHandler(this.frmMesParameter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblTemperature;
        private System.Windows.Forms.ComboBox cboTemperature;
        private System.Windows.Forms.Label lblGreaseHalfStroke;
        private System.Windows.Forms.TextBox txtGreaseHalfStroke;
        private System.Windows.Forms.Label lblPaperSize;
        private System.Windows.Forms.ComboBox cboPaperSize;
        private System.Windows.Forms.Button cmdSave;
        private System.Windows.Forms.Button cmdCancel;
    }
}
