namespace UltraWave_Suite.VisualInspection
{

    #region Using Directives

    using System;

    using Infragistics.Win;
    using Infragistics.Win.UltraWinGrid;

    using System.Linq;

    #endregion

    partial class frmVisualInspectionResponse
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVisualInspectionResponse));
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            this.lblRespondedOn = new Infragistics.Win.Misc.UltraLabel();
            this.grpForm = new Infragistics.Win.Misc.UltraGroupBox();
            this.cmbIssues = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.lblIssue = new Infragistics.Win.Misc.UltraLabel();
            this.cmbVisualInspections = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.lblVisualInspection = new Infragistics.Win.Misc.UltraLabel();
            this.dtpResponsedOn = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.cmdSave = new Infragistics.Win.Misc.UltraButton();
            this.ultraValidator1 = new Infragistics.Win.Misc.UltraValidator(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grpForm)).BeginInit();
            this.grpForm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIssues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbVisualInspections)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpResponsedOn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraValidator1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRespondedOn
            // 
            resources.ApplyResources(this.lblRespondedOn, "lblRespondedOn");
            this.lblRespondedOn.Name = "lblRespondedOn";
            // 
            // grpForm
            // 
            this.grpForm.Controls.Add(this.cmbIssues);
            this.grpForm.Controls.Add(this.lblIssue);
            this.grpForm.Controls.Add(this.cmbVisualInspections);
            this.grpForm.Controls.Add(this.lblVisualInspection);
            this.grpForm.Controls.Add(this.lblRespondedOn);
            this.grpForm.Controls.Add(this.dtpResponsedOn);
            resources.ApplyResources(this.grpForm, "grpForm");
            this.grpForm.Name = "grpForm";
            this.grpForm.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            // 
            // cmbIssues
            // 
            this.cmbIssues.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            this.cmbIssues.CheckedListSettings.CheckStateMember = "";
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            resources.ApplyResources(appearance4.FontData, "appearance4.FontData");
            resources.ApplyResources(appearance4, "appearance4");
            appearance4.ForceApplyResources = "FontData|";
            this.cmbIssues.DisplayLayout.Appearance = appearance4;
            this.cmbIssues.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbIssues.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance1.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
            resources.ApplyResources(appearance1, "appearance1");
            appearance1.ForceApplyResources = "FontData|";
            this.cmbIssues.DisplayLayout.GroupByBox.Appearance = appearance1;
            appearance2.ForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(appearance2.FontData, "appearance2.FontData");
            resources.ApplyResources(appearance2, "appearance2");
            appearance2.ForceApplyResources = "FontData|";
            this.cmbIssues.DisplayLayout.GroupByBox.BandLabelAppearance = appearance2;
            this.cmbIssues.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance3.BackColor2 = System.Drawing.SystemColors.Control;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(appearance3.FontData, "appearance3.FontData");
            resources.ApplyResources(appearance3, "appearance3");
            appearance3.ForceApplyResources = "FontData|";
            this.cmbIssues.DisplayLayout.GroupByBox.PromptAppearance = appearance3;
            this.cmbIssues.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbIssues.DisplayLayout.MaxRowScrollRegions = 1;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(appearance12.FontData, "appearance12.FontData");
            resources.ApplyResources(appearance12, "appearance12");
            appearance12.ForceApplyResources = "FontData|";
            this.cmbIssues.DisplayLayout.Override.ActiveCellAppearance = appearance12;
            appearance7.BackColor = System.Drawing.SystemColors.Highlight;
            appearance7.ForeColor = System.Drawing.SystemColors.HighlightText;
            resources.ApplyResources(appearance7.FontData, "appearance7.FontData");
            resources.ApplyResources(appearance7, "appearance7");
            appearance7.ForceApplyResources = "FontData|";
            this.cmbIssues.DisplayLayout.Override.ActiveRowAppearance = appearance7;
            this.cmbIssues.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbIssues.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance6.FontData, "appearance6.FontData");
            resources.ApplyResources(appearance6, "appearance6");
            appearance6.ForceApplyResources = "FontData|";
            this.cmbIssues.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance5.BorderColor = System.Drawing.Color.Silver;
            appearance5.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            resources.ApplyResources(appearance5.FontData, "appearance5.FontData");
            resources.ApplyResources(appearance5, "appearance5");
            appearance5.ForceApplyResources = "FontData|";
            this.cmbIssues.DisplayLayout.Override.CellAppearance = appearance5;
            this.cmbIssues.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbIssues.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance9.FontData, "appearance9.FontData");
            resources.ApplyResources(appearance9, "appearance9");
            appearance9.ForceApplyResources = "FontData|";
            this.cmbIssues.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            resources.ApplyResources(appearance11, "appearance11");
            resources.ApplyResources(appearance11.FontData, "appearance11.FontData");
            appearance11.ForceApplyResources = "FontData|";
            this.cmbIssues.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.cmbIssues.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbIssues.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            resources.ApplyResources(appearance10.FontData, "appearance10.FontData");
            resources.ApplyResources(appearance10, "appearance10");
            appearance10.ForceApplyResources = "FontData|";
            this.cmbIssues.DisplayLayout.Override.RowAppearance = appearance10;
            this.cmbIssues.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance8.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(appearance8.FontData, "appearance8.FontData");
            resources.ApplyResources(appearance8, "appearance8");
            appearance8.ForceApplyResources = "FontData|";
            this.cmbIssues.DisplayLayout.Override.TemplateAddRowAppearance = appearance8;
            this.cmbIssues.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbIssues.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbIssues.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbIssues.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.cmbIssues.LimitToList = true;
            resources.ApplyResources(this.cmbIssues, "cmbIssues");
            this.cmbIssues.Name = "cmbIssues";
            this.cmbIssues.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.ultraValidator1.GetValidationSettings(this.cmbIssues).IsRequired = true;
            this.cmbIssues.Enter += new System.EventHandler(this.cmbIssues_Enter);
            // 
            // lblIssue
            // 
            resources.ApplyResources(this.lblIssue, "lblIssue");
            this.lblIssue.Name = "lblIssue";
            // 
            // cmbVisualInspections
            // 
            this.cmbVisualInspections.CheckedListSettings.CheckStateMember = "";
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            resources.ApplyResources(appearance13.FontData, "appearance13.FontData");
            resources.ApplyResources(appearance13, "appearance13");
            appearance13.ForceApplyResources = "FontData|";
            this.cmbVisualInspections.DisplayLayout.Appearance = appearance13;
            this.cmbVisualInspections.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbVisualInspections.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance14.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance14.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance14.BorderColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance14.FontData, "appearance14.FontData");
            resources.ApplyResources(appearance14, "appearance14");
            appearance14.ForceApplyResources = "FontData|";
            this.cmbVisualInspections.DisplayLayout.GroupByBox.Appearance = appearance14;
            appearance15.ForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(appearance15.FontData, "appearance15.FontData");
            resources.ApplyResources(appearance15, "appearance15");
            appearance15.ForceApplyResources = "FontData|";
            this.cmbVisualInspections.DisplayLayout.GroupByBox.BandLabelAppearance = appearance15;
            this.cmbVisualInspections.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance16.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance16.BackColor2 = System.Drawing.SystemColors.Control;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance16.ForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(appearance16.FontData, "appearance16.FontData");
            resources.ApplyResources(appearance16, "appearance16");
            appearance16.ForceApplyResources = "FontData|";
            this.cmbVisualInspections.DisplayLayout.GroupByBox.PromptAppearance = appearance16;
            this.cmbVisualInspections.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbVisualInspections.DisplayLayout.MaxRowScrollRegions = 1;
            appearance17.BackColor = System.Drawing.SystemColors.Window;
            appearance17.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(appearance17.FontData, "appearance17.FontData");
            resources.ApplyResources(appearance17, "appearance17");
            appearance17.ForceApplyResources = "FontData|";
            this.cmbVisualInspections.DisplayLayout.Override.ActiveCellAppearance = appearance17;
            appearance18.BackColor = System.Drawing.SystemColors.Highlight;
            appearance18.ForeColor = System.Drawing.SystemColors.HighlightText;
            resources.ApplyResources(appearance18.FontData, "appearance18.FontData");
            resources.ApplyResources(appearance18, "appearance18");
            appearance18.ForceApplyResources = "FontData|";
            this.cmbVisualInspections.DisplayLayout.Override.ActiveRowAppearance = appearance18;
            this.cmbVisualInspections.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbVisualInspections.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance19.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance19.FontData, "appearance19.FontData");
            resources.ApplyResources(appearance19, "appearance19");
            appearance19.ForceApplyResources = "FontData|";
            this.cmbVisualInspections.DisplayLayout.Override.CardAreaAppearance = appearance19;
            appearance20.BorderColor = System.Drawing.Color.Silver;
            appearance20.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            resources.ApplyResources(appearance20.FontData, "appearance20.FontData");
            resources.ApplyResources(appearance20, "appearance20");
            appearance20.ForceApplyResources = "FontData|";
            this.cmbVisualInspections.DisplayLayout.Override.CellAppearance = appearance20;
            this.cmbVisualInspections.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbVisualInspections.DisplayLayout.Override.CellPadding = 0;
            appearance21.BackColor = System.Drawing.SystemColors.Control;
            appearance21.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance21.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance21.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance21.BorderColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance21.FontData, "appearance21.FontData");
            resources.ApplyResources(appearance21, "appearance21");
            appearance21.ForceApplyResources = "FontData|";
            this.cmbVisualInspections.DisplayLayout.Override.GroupByRowAppearance = appearance21;
            resources.ApplyResources(appearance22, "appearance22");
            resources.ApplyResources(appearance22.FontData, "appearance22.FontData");
            appearance22.ForceApplyResources = "FontData|";
            this.cmbVisualInspections.DisplayLayout.Override.HeaderAppearance = appearance22;
            this.cmbVisualInspections.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbVisualInspections.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance23.BackColor = System.Drawing.SystemColors.Window;
            appearance23.BorderColor = System.Drawing.Color.Silver;
            resources.ApplyResources(appearance23.FontData, "appearance23.FontData");
            resources.ApplyResources(appearance23, "appearance23");
            appearance23.ForceApplyResources = "FontData|";
            this.cmbVisualInspections.DisplayLayout.Override.RowAppearance = appearance23;
            this.cmbVisualInspections.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance24.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(appearance24.FontData, "appearance24.FontData");
            resources.ApplyResources(appearance24, "appearance24");
            appearance24.ForceApplyResources = "FontData|";
            this.cmbVisualInspections.DisplayLayout.Override.TemplateAddRowAppearance = appearance24;
            this.cmbVisualInspections.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbVisualInspections.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbVisualInspections.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbVisualInspections.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.cmbVisualInspections.EditAreaDisplayStyle = Infragistics.Win.UltraWinGrid.EditAreaDisplayStyle.ReadOnly;
            this.cmbVisualInspections.LimitToList = true;
            resources.ApplyResources(this.cmbVisualInspections, "cmbVisualInspections");
            this.cmbVisualInspections.Name = "cmbVisualInspections";
            this.cmbVisualInspections.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.ultraValidator1.GetValidationSettings(this.cmbVisualInspections).IsRequired = true;
            this.cmbVisualInspections.Enter += new System.EventHandler(this.cmbVisualInspections_Enter);
            this.cmbVisualInspections.ValueChanged += new System.EventHandler(this.cmbVisualInspections_ValueChanged);
            // 
            // lblVisualInspection
            // 
            resources.ApplyResources(this.lblVisualInspection, "lblVisualInspection");
            this.lblVisualInspection.Name = "lblVisualInspection";
            // 
            // dtpResponsedOn
            // 
            this.dtpResponsedOn.BorderStyle = Infragistics.Win.UIElementBorderStyle.WindowsVista;
            this.dtpResponsedOn.DateTime = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtpResponsedOn.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.dtpResponsedOn, "dtpResponsedOn");
            this.dtpResponsedOn.MaskInput = "{date} {time}";
            this.dtpResponsedOn.Name = "dtpResponsedOn";
            this.dtpResponsedOn.Nullable = false;
            this.dtpResponsedOn.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            // 
            // cmdSave
            // 
            this.cmdSave.ButtonStyle = Infragistics.Win.UIElementButtonStyle.OfficeXPToolbarButton;
            resources.ApplyResources(this.cmdSave, "cmdSave");
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // ultraValidator1
            // 
            this.ultraValidator1.NotificationSettings.Action = Infragistics.Win.Misc.NotificationAction.CallbackRoutine;
            // 
            // frmVisualInspectionResponse
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.grpForm);
            this.Controls.Add(this.cmdSave);
            this.Name = "frmVisualInspectionResponse";
            ((System.ComponentModel.ISupportInitialize)(this.grpForm)).EndInit();
            this.grpForm.ResumeLayout(false);
            this.grpForm.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIssues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbVisualInspections)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpResponsedOn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraValidator1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel lblRespondedOn;

        private Infragistics.Win.Misc.UltraGroupBox grpForm;
        private Infragistics.Win.Misc.UltraLabel lblVisualInspection;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dtpResponsedOn;
        
        private Infragistics.Win.Misc.UltraButton cmdSave;

        private Infragistics.Win.UltraWinGrid.UltraCombo cmbIssues;
        private Infragistics.Win.Misc.UltraLabel lblIssue;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbVisualInspections;
        private VisualInspectionBindingList m_VisualInspections;

        private void InitCmbVisualInspections()
        {
            UltraGridBand band = null;
            UltraGridColumn column = null;

            int count = 0;

            m_VisualInspections = m_BL.GetVisualInspections(true, _TreeNodeID);

            this.cmbVisualInspections.DataSource = m_VisualInspections;
            this.cmbVisualInspections.DataMember = "";
            this.cmbVisualInspections.ValueMember = "ID";
            this.cmbVisualInspections.DisplayMember = "Name";
            this.cmbVisualInspections.DropDownStyle = UltraComboStyle.DropDownList;

            foreach (UltraGridBand b in this.cmbVisualInspections.DisplayLayout.Bands)
            {
                b.Hidden = !(b.Index == 0);

                foreach (UltraGridColumn c in b.Columns)
                {
                    c.Hidden = true;
                }
            }

            band = this.cmbVisualInspections.DisplayLayout.Bands[0];
            band.ColHeadersVisible = false;

            column = band.Columns["Name"];
            column.Hidden = false;
            column.MinWidth = this.cmbVisualInspections.Width;
            column.Header.VisiblePosition = count++;
        }

        private void InitCmbIssues()
        {
            UltraGridBand band = null;
            UltraGridColumn column = null;

            int count = 0;

            if (VisualInspectionID.HasValue)
            {
                this.cmbIssues.DataSource = m_VisualInspections.Where(v => v.ID == VisualInspectionID).ToList();
                this.cmbIssues.DataMember = "Issues";
                this.cmbIssues.ValueMember = "ID";
                this.cmbIssues.DisplayMember = "Name";
                this.cmbIssues.DropDownStyle = UltraComboStyle.DropDownList;

                foreach (UltraGridBand b in this.cmbIssues.DisplayLayout.Bands)
                {
                    b.Hidden = !(b.Index == 0);

                    foreach (UltraGridColumn c in b.Columns)
                    {
                        c.Hidden = true;
                    }
                }

                band = this.cmbIssues.DisplayLayout.Bands[0];
                band.ColHeadersVisible = false;

                int x = 30;

                column = band.Columns["AttentionLevelIcon"];
                column.Hidden = false;
                column.Width  = x;
                column.CellAppearance.ImageHAlign   = Infragistics.Win.HAlign.Center;
                column.Header.VisiblePosition = count++;

                column = band.Columns["Name"];
                column.Hidden = false;
                column.MinWidth = this.cmbIssues.Width - x;
                column.Header.VisiblePosition = count++;

                this.cmbIssues.Value = null;
            }
        }

        private void cmbVisualInspections_ValueChanged(object sender, System.EventArgs e)
        {
            InitCmbIssues();

            this.cmbIssues.Select();
        }

        private void cmbVisualInspections_Enter(object sender, System.EventArgs e)
        {
            if (this.cmbVisualInspections.IsDroppedDown == false)
            {
                this.cmbVisualInspections.ToggleDropdown();
            }
        }

        private void cmbIssues_Enter(object sender, System.EventArgs e)
        {
            if (this.cmbIssues.IsDroppedDown == false)
            {
                this.cmbIssues.ToggleDropdown();
            }
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            if (this.ultraValidator1.Validate().IsValid)
            {
                VisualInspectionResponse response = new VisualInspectionResponse();

                response.NodeID = _TreeNodeID;
                response.VisualInspection = this.SelectedVisualInspection;
                response.Issue = response.VisualInspection.Issues.GetByID(IssueID);
                response.InstrumentSerial = -1;
                response.RespondedOn = dtpResponsedOn.DateTime;
                response.RespondedBy = _CurrentOperator;

                if (m_BL.SaveVisualInspectionResponse(response))
                {
                    _TreeRefreshNeeded = m_BL.TreeRefreshNeeded;

                    this.Close();
                }
            }
        }

        private Infragistics.Win.Misc.UltraValidator ultraValidator1;
    }
}
