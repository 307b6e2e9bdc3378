namespace UltraWave_Suite.Node
{
    partial class frmNodeList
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNodeList));
            this.lvDatabases = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.cmdNew = new System.Windows.Forms.Button();
            this.cmdEdit = new System.Windows.Forms.Button();
            this.cmdOpen = new System.Windows.Forms.Button();
            this.cmdClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lvDatabases
            //
            this.lvDatabases.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colName });
            this.lvDatabases.FullRowSelect = true;
            this.lvDatabases.HideSelection = false;
            this.lvDatabases.MultiSelect = false;
            this.lvDatabases.View = System.Windows.Forms.View.Details;
            resources.ApplyResources(this.lvDatabases, "lvDatabases");
            this.lvDatabases.Name = "lvDatabases";
            this.lvDatabases.SelectedIndexChanged += new System.EventHandler(this.lvDatabases_SelectedIndexChanged);
            this.lvDatabases.DoubleClick += new System.EventHandler(this.lvDatabases_DoubleClick);
            //
            // colName
            //
            resources.ApplyResources(this.colName, "colName");
            //
            // lblName
            //
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            //
            // txtName
            //
            this.txtName.MaxLength = 50;
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Name = "txtName";
            //
            // cmdNew
            //
            resources.ApplyResources(this.cmdNew, "cmdNew");
            this.cmdNew.Name = "cmdNew";
            this.cmdNew.Click += new System.EventHandler(this.cmdNew_Click);
            //
            // cmdEdit
            //
            resources.ApplyResources(this.cmdEdit, "cmdEdit");
            this.cmdEdit.Name = "cmdEdit";
            this.cmdEdit.Click += new System.EventHandler(this.cmdEdit_Click);
            //
            // cmdOpen
            //
            resources.ApplyResources(this.cmdOpen, "cmdOpen");
            this.cmdOpen.Name = "cmdOpen";
            this.cmdOpen.Click += new System.EventHandler(this.cmdOpen_Click);
            //
            // cmdClose
            //
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cmdClose, "cmdClose");
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            //
            // frmNodeList
            //
            this.AcceptButton = this.cmdOpen;
            this.CancelButton = this.cmdClose;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lvDatabases);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.cmdNew);
            this.Controls.Add(this.cmdEdit);
            this.Controls.Add(this.cmdOpen);
            this.Controls.Add(this.cmdClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNodeList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmNodeList_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListView lvDatabases;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Button cmdNew;
        private System.Windows.Forms.Button cmdEdit;
        private System.Windows.Forms.Button cmdOpen;
        private System.Windows.Forms.Button cmdClose;
    }
}
