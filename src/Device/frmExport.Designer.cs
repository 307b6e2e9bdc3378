namespace UltraWave_Suite.Device
{
    partial class frmExport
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExport));
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.txt_ImportIP = new System.Windows.Forms.TextBox();
            this.lbl_progress = new System.Windows.Forms.Label();
            this.btn_USB = new System.Windows.Forms.RadioButton();
            this.btn_Custom = new System.Windows.Forms.RadioButton();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.lbl_SubProgress = new System.Windows.Forms.Label();
            this.sdT2xxDriverCheckPanel1 = new SDT2xxDriverInstallation.UIControls.SDT2xxDriverCheckPanel();
            this.SuspendLayout();
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Maximum = 20;
            this.progressBar1.Name = "progressBar1";
            // 
            // txt_ImportIP
            // 
            resources.ApplyResources(this.txt_ImportIP, "txt_ImportIP");
            this.txt_ImportIP.Name = "txt_ImportIP";
            // 
            // lbl_progress
            // 
            resources.ApplyResources(this.lbl_progress, "lbl_progress");
            this.lbl_progress.Name = "lbl_progress";
            // 
            // btn_USB
            // 
            resources.ApplyResources(this.btn_USB, "btn_USB");
            this.btn_USB.Checked = true;
            this.btn_USB.Name = "btn_USB";
            this.btn_USB.TabStop = true;
            this.btn_USB.UseVisualStyleBackColor = true;
            // 
            // btn_Custom
            // 
            resources.ApplyResources(this.btn_Custom, "btn_Custom");
            this.btn_Custom.Name = "btn_Custom";
            this.btn_Custom.UseVisualStyleBackColor = true;
            this.btn_Custom.CheckedChanged += new System.EventHandler(this.btn_Custom_CheckedChanged);
            // 
            // progressBar2
            // 
            resources.ApplyResources(this.progressBar2, "progressBar2");
            this.progressBar2.Maximum = 20;
            this.progressBar2.Name = "progressBar2";
            // 
            // lbl_SubProgress
            // 
            resources.ApplyResources(this.lbl_SubProgress, "lbl_SubProgress");
            this.lbl_SubProgress.Name = "lbl_SubProgress";
            // 
            // sdT2xxDriverCheckPanel1
            // 
            resources.ApplyResources(this.sdT2xxDriverCheckPanel1, "sdT2xxDriverCheckPanel1");
            this.sdT2xxDriverCheckPanel1.BackColor = System.Drawing.Color.White;
            this.sdT2xxDriverCheckPanel1.Name = "sdT2xxDriverCheckPanel1";
            // 
            // frmExport
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sdT2xxDriverCheckPanel1);
            this.Controls.Add(this.lbl_SubProgress);
            this.Controls.Add(this.progressBar2);
            this.Controls.Add(this.btn_Custom);
            this.Controls.Add(this.btn_USB);
            this.Controls.Add(this.lbl_progress);
            this.Controls.Add(this.txt_ImportIP);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExport";
            this.Load += new System.EventHandler(this.OnLoad_frmExport);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmExport_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.TextBox txt_ImportIP;
        private System.Windows.Forms.Label lbl_progress;
        private System.Windows.Forms.RadioButton btn_USB;
        private System.Windows.Forms.RadioButton btn_Custom;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.Label lbl_SubProgress;
        private SDT2xxDriverInstallation.UIControls.SDT2xxDriverCheckPanel sdT2xxDriverCheckPanel1;
    }
}
