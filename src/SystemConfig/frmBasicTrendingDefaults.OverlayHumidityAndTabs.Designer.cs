namespace UltraWave_Suite.SystemConfig
{
    partial class frmBasicTrendingDefaults
    {
        private void InitializeComponentPart6()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBasicTrendingDefaults));
            Infragistics.Win.ValueListItem valueListItem22 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem23 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem24 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem46 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem47 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem48 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Save Main Graph Settings [Enter]", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            this.ucpOverTempValueColor.Name = "ucpOverTempValueColor";
            resources.ApplyResources(this.ultraLabel79, "ultraLabel79");
            this.ultraLabel79.Name = "ultraLabel79";
            this.ultraPanelOverHumidity.ClientArea.Controls.Add(this.groupBox26);
            this.ultraPanelOverHumidity.ClientArea.Controls.Add(this.groupBox27);
            resources.ApplyResources(this.ultraPanelOverHumidity, "ultraPanelOverHumidity");
            this.ultraPanelOverHumidity.Name = "ultraPanelOverHumidity";
            // 
            // groupBox26
            // 
            this.groupBox26.Controls.Add(this.unOverHumDryTempY);
            this.groupBox26.Controls.Add(this.ucOverHumDryTempY);
            this.groupBox26.Controls.Add(this.ucOverHumDryTempLineStyle);
            this.groupBox26.Controls.Add(this.ucOverHumDryTempMinor);
            this.groupBox26.Controls.Add(this.ucOverHumDryTempMajor);
            this.groupBox26.Controls.Add(this.ucShowOverHumDryTemp);
            this.groupBox26.Controls.Add(this.ultraLabel80);
            this.groupBox26.Controls.Add(this.nOverHumDryTempThikness);
            this.groupBox26.Controls.Add(this.ultraLabel81);
            this.groupBox26.Controls.Add(this.ucpOverHumDryTempColor);
            this.groupBox26.Controls.Add(this.ultraLabel82);
            this.groupBox26.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox26, "groupBox26");
            this.groupBox26.Name = "groupBox26";
            this.groupBox26.TabStop = false;
            // 
            // unOverHumDryTempY
            // 
            resources.ApplyResources(this.unOverHumDryTempY, "unOverHumDryTempY");
            this.unOverHumDryTempY.MinValue = 0;
            this.unOverHumDryTempY.Name = "unOverHumDryTempY";
            this.unOverHumDryTempY.PromptChar = ' ';
            // 
            // ucOverHumDryTempY
            // 
            this.ucOverHumDryTempY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverHumDryTempY, "ucOverHumDryTempY");
            this.ucOverHumDryTempY.Name = "ucOverHumDryTempY";
            // 
            // ucOverHumDryTempLineStyle
            // 
            this.ucOverHumDryTempLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ucOverHumDryTempLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem22.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem22, "valueListItem22");
            valueListItem22.ForceApplyResources = "";
            valueListItem23.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem23, "valueListItem23");
            valueListItem23.ForceApplyResources = "";
            valueListItem24.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem24, "valueListItem24");
            valueListItem24.ForceApplyResources = "";
            this.ucOverHumDryTempLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem22,
            valueListItem23,
            valueListItem24});
            resources.ApplyResources(this.ucOverHumDryTempLineStyle, "ucOverHumDryTempLineStyle");
            this.ucOverHumDryTempLineStyle.Name = "ucOverHumDryTempLineStyle";
            // 
            // ucOverHumDryTempMinor
            // 
            this.ucOverHumDryTempMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverHumDryTempMinor, "ucOverHumDryTempMinor");
            this.ucOverHumDryTempMinor.Name = "ucOverHumDryTempMinor";
            // 
            // ucOverHumDryTempMajor
            // 
            this.ucOverHumDryTempMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverHumDryTempMajor, "ucOverHumDryTempMajor");
            this.ucOverHumDryTempMajor.Name = "ucOverHumDryTempMajor";
            // 
            // ucShowOverHumDryTemp
            // 
            appearance19.FontData.BoldAsString = resources.GetString("resource.BoldAsString34");
            this.ucShowOverHumDryTemp.Appearance = appearance19;
            this.ucShowOverHumDryTemp.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucShowOverHumDryTemp, "ucShowOverHumDryTemp");
            this.ucShowOverHumDryTemp.Name = "ucShowOverHumDryTemp";
            // 
            // ultraLabel80
            // 
            resources.ApplyResources(this.ultraLabel80, "ultraLabel80");
            this.ultraLabel80.Name = "ultraLabel80";
            // 
            // nOverHumDryTempThikness
            // 
            resources.ApplyResources(this.nOverHumDryTempThikness, "nOverHumDryTempThikness");
            this.nOverHumDryTempThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nOverHumDryTempThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nOverHumDryTempThikness.Name = "nOverHumDryTempThikness";
            this.nOverHumDryTempThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ultraLabel81
            // 
            resources.ApplyResources(this.ultraLabel81, "ultraLabel81");
            this.ultraLabel81.Name = "ultraLabel81";
            // 
            // ucpOverHumDryTempColor
            // 
            this.ucpOverHumDryTempColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpOverHumDryTempColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            resources.ApplyResources(this.ucpOverHumDryTempColor, "ucpOverHumDryTempColor");
            this.ucpOverHumDryTempColor.Name = "ucpOverHumDryTempColor";
            // 
            // ultraLabel82
            // 
            resources.ApplyResources(this.ultraLabel82, "ultraLabel82");
            this.ultraLabel82.Name = "ultraLabel82";
            // 
            // groupBox27
            // 
            this.groupBox27.Controls.Add(this.unOverHumRelHumY);
            this.groupBox27.Controls.Add(this.ucOverHumRelHumY);
            this.groupBox27.Controls.Add(this.ucOverHumRelHumLineStyle);
            this.groupBox27.Controls.Add(this.ucOverHumRelHumMinor);
            this.groupBox27.Controls.Add(this.ucOverHumrelHumMajor);
            this.groupBox27.Controls.Add(this.ucShowOverHumRelHum);
            this.groupBox27.Controls.Add(this.ultraLabel83);
            this.groupBox27.Controls.Add(this.nOverHumRelHumThikness);
            this.groupBox27.Controls.Add(this.ultraLabel84);
            this.groupBox27.Controls.Add(this.ucpOverHumRelHumColor);
            this.groupBox27.Controls.Add(this.ultraLabel85);
            this.groupBox27.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox27, "groupBox27");
            this.groupBox27.Name = "groupBox27";
            this.groupBox27.TabStop = false;
            // 
            // unOverHumRelHumY
            // 
            resources.ApplyResources(this.unOverHumRelHumY, "unOverHumRelHumY");
            this.unOverHumRelHumY.MinValue = 0;
            this.unOverHumRelHumY.Name = "unOverHumRelHumY";
            this.unOverHumRelHumY.PromptChar = ' ';
            // 
            // ucOverHumRelHumY
            // 
            this.ucOverHumRelHumY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverHumRelHumY, "ucOverHumRelHumY");
            this.ucOverHumRelHumY.Name = "ucOverHumRelHumY";
            // 
            // ucOverHumRelHumLineStyle
            // 
            this.ucOverHumRelHumLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ucOverHumRelHumLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem46.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem46, "valueListItem46");
            valueListItem46.ForceApplyResources = "";
            valueListItem47.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem47, "valueListItem47");
            valueListItem47.ForceApplyResources = "";
            valueListItem48.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem48, "valueListItem48");
            valueListItem48.ForceApplyResources = "";
            this.ucOverHumRelHumLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem46,
            valueListItem47,
            valueListItem48});
            resources.ApplyResources(this.ucOverHumRelHumLineStyle, "ucOverHumRelHumLineStyle");
            this.ucOverHumRelHumLineStyle.Name = "ucOverHumRelHumLineStyle";
            // 
            // ucOverHumRelHumMinor
            // 
            this.ucOverHumRelHumMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverHumRelHumMinor, "ucOverHumRelHumMinor");
            this.ucOverHumRelHumMinor.Name = "ucOverHumRelHumMinor";
            // 
            // ucOverHumrelHumMajor
            // 
            this.ucOverHumrelHumMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverHumrelHumMajor, "ucOverHumrelHumMajor");
            this.ucOverHumrelHumMajor.Name = "ucOverHumrelHumMajor";
            // 
            // ucShowOverHumRelHum
            // 
            appearance20.FontData.BoldAsString = resources.GetString("resource.BoldAsString35");
            this.ucShowOverHumRelHum.Appearance = appearance20;
            this.ucShowOverHumRelHum.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucShowOverHumRelHum, "ucShowOverHumRelHum");
            this.ucShowOverHumRelHum.Name = "ucShowOverHumRelHum";
            // 
            // ultraLabel83
            // 
            resources.ApplyResources(this.ultraLabel83, "ultraLabel83");
            this.ultraLabel83.Name = "ultraLabel83";
            // 
            // nOverHumRelHumThikness
            // 
            resources.ApplyResources(this.nOverHumRelHumThikness, "nOverHumRelHumThikness");
            this.nOverHumRelHumThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nOverHumRelHumThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nOverHumRelHumThikness.Name = "nOverHumRelHumThikness";
            this.nOverHumRelHumThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ultraLabel84
            // 
            resources.ApplyResources(this.ultraLabel84, "ultraLabel84");
            this.ultraLabel84.Name = "ultraLabel84";
            // 
            // ucpOverHumRelHumColor
            // 
            this.ucpOverHumRelHumColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpOverHumRelHumColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            resources.ApplyResources(this.ucpOverHumRelHumColor, "ucpOverHumRelHumColor");
            this.ucpOverHumRelHumColor.Name = "ucpOverHumRelHumColor";
            // 
            // ultraLabel85
            // 
            resources.ApplyResources(this.ultraLabel85, "ultraLabel85");
            this.ultraLabel85.Name = "ultraLabel85";
            // 
            // utabGraphOptions
            // 
            this.utabGraphOptions.Controls.Add(this.ultraTabSharedControlsPage1);
            this.utabGraphOptions.Controls.Add(this.ultraTabPageControl1);
            this.utabGraphOptions.Controls.Add(this.ultraTabPageControl2);
            this.utabGraphOptions.Controls.Add(this.ultraTabPageControl3);
            resources.ApplyResources(this.utabGraphOptions, "utabGraphOptions");
            this.utabGraphOptions.Name = "utabGraphOptions";
            this.utabGraphOptions.SharedControlsPage = this.ultraTabSharedControlsPage1;
            ultraTab1.Key = "general";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            resources.ApplyResources(ultraTab1, "ultraTab1");
            ultraTab1.ForceApplyResources = "";
            ultraTab2.Key = "main";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            resources.ApplyResources(ultraTab2, "ultraTab2");
            ultraTab2.ForceApplyResources = "";
            ultraTab3.Key = "overlay";
            ultraTab3.TabPage = this.ultraTabPageControl3;
            resources.ApplyResources(ultraTab3, "ultraTab3");
            ultraTab3.ForceApplyResources = "";
            this.utabGraphOptions.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
            this.utabGraphOptions.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2003;
            // 
            // ultraTabSharedControlsPage1
            // 
            resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            // 
            // uTooTip
            // 
            appearance4.FontData.Name = resources.GetString("resource.Name");
            this.uTooTip.Appearance = appearance4;
            this.uTooTip.ContainingControl = this;
            appearance5.FontData.Name = resources.GetString("resource.Name1");
            this.uTooTip.ToolTipTitleAppearance = appearance5;
            // 
            // cmdSaveMain
            // 
            this.cmdSaveMain.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.cmdSaveMain, "cmdSaveMain");
            this.cmdSaveMain.Name = "cmdSaveMain";
            resources.ApplyResources(ultraToolTipInfo1, "ultraToolTipInfo1");
            this.uTooTip.SetUltraToolTip(this.cmdSaveMain, ultraToolTipInfo1);
            this.cmdSaveMain.Click += new System.EventHandler(this.cmdSaveMain_Click);
            // 
            // ultraPanel2
            // 
            this.ultraPanel2.ClientArea.Controls.Add(this.cmdSaveMain);
            resources.ApplyResources(this.ultraPanel2, "ultraPanel2");
            this.ultraPanel2.Name = "ultraPanel2";
            // 
            // frmBasicTrendingDefaults
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraPanel2);
            this.Controls.Add(this.utabGraphOptions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBasicTrendingDefaults";
            this.Load += new System.EventHandler(this.frmBasicTrendingDefaults_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmBasicTrendingDefaults_KeyDown);
            this.ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ucEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpMesTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpMesFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMostResNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uchkShowTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchkShowDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpEventColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uchkShowCursors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpBackColor)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraPanel1.ClientArea.ResumeLayout(false);
            this.ultraPanel1.ClientArea.PerformLayout();
            this.ultraPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uceSensorGroup)).EndInit();
            this.ultraPanelLubeSense.ClientArea.ResumeLayout(false);
            this.ultraPanelLubeSense.ResumeLayout(false);
            this.groupBox28.ResumeLayout(false);
            this.groupBox28.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unMainLubeSensePeakY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMainLubeSensePeakY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucLubeSensePeakLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucLubeSensePeakMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucLubeSensePeakMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowLubeSensePeak)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nLubeSensePeakThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpLubeSensePeakColor)).EndInit();
            this.groupBox29.ResumeLayout(false);
            this.groupBox29.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unMainLubeSenseCrestY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMainLubeSenseCrestY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucLubeSenseCrestLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucLubeSenseCrestMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucLubeSenseCrestMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowLubeSenseCrest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nLubeSenseCrestThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpLubeSenseCrestColor)).EndInit();
            this.groupBox30.ResumeLayout(false);
            this.groupBox30.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unMainLubeSenseMaxRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMainLubeSenseMaxRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucLubeSenseMaxRMSLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucLubeSenseMaxRMSMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucLubeSenseMaxRMSMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowLubeSenseMaxRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nLubeSenseMaxRMSThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpLubeSenseMaxRMSColor)).EndInit();
            this.groupBox31.ResumeLayout(false);
            this.groupBox31.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unMainLubeSenseRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMainLubeSenseRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucLubeSenseRMSLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucLubeSenseRMSMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucLubeSenseRMSMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowLubeSenseRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nLubeSenseRMSThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpLubeSenseRMSColor)).EndInit();
            this.groupBox32.ResumeLayout(false);
            this.groupBox32.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unMainLubeSenseGreaseQtyY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMainLubeSenseGreaseQtyY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucLubeSenseGreaseQtyLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucLubeSenseGreaseQtyMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucLubeSenseGreaseQtyMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowLubeSenseGreaseQty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nLubeSenseGreaseQtyThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpLubeSenseGreaseQtyColor)).EndInit();
            this.ultraPanelUS.ClientArea.ResumeLayout(false);
            this.ultraPanelUS.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unMainUSPeakY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMainUSPeakY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucUSPeakLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucUSPeakMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucUSPeakMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowUSPeak)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUSPeakThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpUSPeakColor)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unMainUSCrestY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMainUSCrestY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucUSCrestLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucUSCrestMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucUSCrestMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowUSCrest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUSCrestThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpUSCrestColor)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unMainUSMaxRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMainUSMaxRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucUSMaxRMSLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucUSMaxRMSMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucUSMaxRMSMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowUSMaxRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUSMaxRMSThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpUSMaxRMSColor)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unMainUSRmsY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMainUSRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucUSRMSLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucUSRmsMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucUSRmsMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowUSRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nUSRMSThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpUSRMSColor)).EndInit();
            this.ultraPanelAccelero.ClientArea.ResumeLayout(false);
            this.ultraPanelAccelero.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unMainVibAccPeakY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMainVibAccPeakY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucVibPeakAccLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucVibAccPeakMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucVibAccPeakMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowVibAccPeak)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nVibPeakAccThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpVibAccPeakColor)).EndInit();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unMainVibAccCrestY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMainVibAccCrestY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucVibCFAccLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucVibAccCrestMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucVibAccCrestMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowVibAccCrest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nVibCFAccThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpVibAccCrestColor)).EndInit();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unMainVibVeloRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMainVibVeloRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucVibRMSVeloLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucVibVeloRMSMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucVibVeloRMSMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowVibVeloRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nVibRmsVeloThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpVibVeloRMSColor)).EndInit();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unMainVibAccRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMainVibAccRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucVibRMSAccLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucVibAccRMSMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucVibAccRMSMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowVibAccRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nVibRMSAccThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpVibAccRMSColor)).EndInit();
            this.ultraPanelAll.ClientArea.ResumeLayout(false);
            this.ultraPanelAll.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ucXLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucXMinorGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucXMajorGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nXThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpXLineColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowAlarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowEvents)).EndInit();
            this.ultraPanelHumidity.ClientArea.ResumeLayout(false);
            this.ultraPanelHumidity.ResumeLayout(false);
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unMainHumDryTempY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMainHumDryTempY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucHumDryTempLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucHumDryTempMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucHumDryTempMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowHumDryTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nHumDryTempThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpHumDryTempColor)).EndInit();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unMainHumRelHumY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMainHumRelHumY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucHumRelHumLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucHumRelHumMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucHumRelHumMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowHumRelHum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nHumRelHumThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpHumRelHumColor)).EndInit();
            this.ultraPanelTemperature.ClientArea.ResumeLayout(false);
            this.ultraPanelTemperature.ResumeLayout(false);
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unMainTempValueY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMainTempValueY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucTempLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucTempValueMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucTempValueMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowTempValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nTempThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpTempValueColor)).EndInit();
            this.ultraPanelRPM.ClientArea.ResumeLayout(false);
            this.ultraPanelRPM.ResumeLayout(false);
            this.groupBox16.ResumeLayout(false);
            this.groupBox16.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unMainRPMValueY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMainRPMValueY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucRPMLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucRPMValueMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucRPMValueMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowRPMValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nRPMThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpRPMValueColor)).EndInit();
            this.ultraPanelMFL.ClientArea.ResumeLayout(false);
            this.ultraPanelMFL.ResumeLayout(false);
            this.groupBox17.ResumeLayout(false);
            this.groupBox17.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unMainMFLValueY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMainMFLValueY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMFLLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMFLValueMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucMFLValueMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowMFLValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nMFLThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpMFLValueColor)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraPanel4.ClientArea.ResumeLayout(false);
            this.ultraPanel4.ResumeLayout(false);
            this.gFullPath.ResumeLayout(false);
            this.gFullPath.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverShowEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverShowAlarm)).EndInit();
            this.ultraPanel3.ClientArea.ResumeLayout(false);
            this.ultraPanel3.ClientArea.PerformLayout();
            this.ultraPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ucOverlayList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uceOverSensorGroup)).EndInit();
            this.ultraPanelOverlayLubeSense.ClientArea.ResumeLayout(false);
            this.ultraPanelOverlayLubeSense.ResumeLayout(false);
            this.groupBox33.ResumeLayout(false);
            this.groupBox33.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverLubeSenseMaxRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseMaxRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseMaxRMSLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseMaxRMSMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseMaxRMSMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverLubeSenseMaxRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverLubeSenseMaxRMSThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverLubeSenseMaxRMSColor)).EndInit();
            this.groupBox34.ResumeLayout(false);
            this.groupBox34.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverLubeSenseCFY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseCFY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseCrestLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseCrestMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseCrestMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverLubeSenseCrest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverLubeSenseCrestThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverLubeSenseCrestColor)).EndInit();
            this.groupBox35.ResumeLayout(false);
            this.groupBox35.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverLubeSensePeakY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSensePeakY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSensePeakLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSensePeakMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSensePeakMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverLubeSensePeak)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverLubeSensePeakThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverLubeSensePeakColor)).EndInit();
            this.groupBox37.ResumeLayout(false);
            this.groupBox37.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverLubeSenseGreaseQtyY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseGreaseQtyY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseGreaseQtyLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseGreaseQtyMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseGreaseQtyMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverLubeSenseGreaseQty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverLubeSenseGreaseQtyThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverLubeSenseGreaseQtyColor)).EndInit();
            this.groupBox36.ResumeLayout(false);
            this.groupBox36.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverLubeSenseRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseRMSLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseRMSMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseRMSMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverLubeSenseRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverLubeSenseRMSThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverLubeSenseRMSColor)).EndInit();
            this.ultraPanelOverlayUS.ClientArea.ResumeLayout(false);
            this.ultraPanelOverlayUS.ResumeLayout(false);
            this.groupBox18.ResumeLayout(false);
            this.groupBox18.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverUSMaxRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSMaxRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSMaxRMSLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSMaxRMSMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSMaxRMSMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverUSMaxRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverUSMaxRMSThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverUSMaxRMSColor)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverUSCFY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSCFY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSCrestLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSCrestMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSCrestMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverUSCrest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverUSCrestThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverUSCrestColor)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverUSPeakY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSPeakY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSPeakLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSPeakMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSPeakMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverUSPeak)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverUSPeakThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverUSPeakColor)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverUSRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverlayUSRMSLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSRMSMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSRMSMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverUSRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverUSRMSThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverUSRMSColor)).EndInit();
            this.ultraPanelOverAccelero.ClientArea.ResumeLayout(false);
            this.ultraPanelOverAccelero.ResumeLayout(false);
            this.groupBox19.ResumeLayout(false);
            this.groupBox19.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverVibAccPeakY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccPeakY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccPeakLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccPeakMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccPeakMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverVibAccPeak)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverVibAccPeakThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverVibAccPeakColor)).EndInit();
            this.groupBox20.ResumeLayout(false);
            this.groupBox20.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverVibAccCrestY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccCrestY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccCFLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccCrestMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccCrestMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverVibAccCrest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverVibAccCFThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverVibAccCrestColor)).EndInit();
            this.groupBox21.ResumeLayout(false);
            this.groupBox21.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverVibVeloRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibVeloRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibVeloRMSLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibVeloRMSMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibVeloRMSMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverVibVeloRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverVibVeloRMSThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverVibVeloRMSColor)).EndInit();
            this.groupBox22.ResumeLayout(false);
            this.groupBox22.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverVibAccRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccRMSY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibRMSAccLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccRMSMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccRMSMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverVibAccRMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverVibRMSAccThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverVibAccRMSColor)).EndInit();
            this.ultraPanelOverMFL.ClientArea.ResumeLayout(false);
            this.ultraPanelOverMFL.ResumeLayout(false);
            this.groupBox23.ResumeLayout(false);
            this.groupBox23.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverMFLY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverMFLY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverMFLLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverMFLMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverMFLMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverMFL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverMFLThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverMFLColor)).EndInit();
            this.ultraPanelOverRPM.ClientArea.ResumeLayout(false);
            this.ultraPanelOverRPM.ResumeLayout(false);
            this.groupBox24.ResumeLayout(false);
            this.groupBox24.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverRPMY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverRPMY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverRPMLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverRPMMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverRPMMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverRPM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverRPMThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverRPMColor)).EndInit();
            this.ultraPanelOverTemperature.ClientArea.ResumeLayout(false);
            this.ultraPanelOverTemperature.ResumeLayout(false);
            this.groupBox25.ResumeLayout(false);
            this.groupBox25.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverTempValueY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverTempValueY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverTempLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverTempValueMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverTempValueMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverTempValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverTempThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverTempValueColor)).EndInit();
            this.ultraPanelOverHumidity.ClientArea.ResumeLayout(false);
            this.ultraPanelOverHumidity.ResumeLayout(false);
            this.groupBox26.ResumeLayout(false);
            this.groupBox26.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverHumDryTempY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverHumDryTempY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverHumDryTempLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverHumDryTempMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverHumDryTempMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverHumDryTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverHumDryTempThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverHumDryTempColor)).EndInit();
            this.groupBox27.ResumeLayout(false);
            this.groupBox27.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverHumRelHumY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverHumRelHumY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverHumRelHumLineStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverHumRelHumMinor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverHumrelHumMajor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverHumRelHum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverHumRelHumThikness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverHumRelHumColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.utabGraphOptions)).EndInit();
            this.utabGraphOptions.ResumeLayout(false);
            this.ultraPanel2.ClientArea.ResumeLayout(false);
            this.ultraPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
