namespace UltraWave_Suite.SystemConfig
{
    partial class frmBasicTrendingDefaults
    {
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBasicTrendingDefaults));
            Infragistics.Win.ValueListItem valueListItem100 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem101 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem102 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem103 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem104 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem105 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem106 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem107 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem108 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem109 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem110 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem111 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem112 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem113 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem114 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem115 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem116 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem117 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem118 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem119 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem120 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem121 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem122 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem123 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem124 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem125 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem126 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem127 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem128 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem129 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem130 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem131 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem132 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            // 
            // ucOverUSMaxRMSY
            // 
            this.ucOverUSMaxRMSY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverUSMaxRMSY, "ucOverUSMaxRMSY");
            this.ucOverUSMaxRMSY.Name = "ucOverUSMaxRMSY";
            // 
            // ucOverUSMaxRMSLineStyle
            // 
            this.ucOverUSMaxRMSLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.ucOverUSMaxRMSLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem100.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem100, "valueListItem100");
            valueListItem100.ForceApplyResources = "";
            valueListItem101.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem101, "valueListItem101");
            valueListItem101.ForceApplyResources = "";
            valueListItem102.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem102, "valueListItem102");
            valueListItem102.ForceApplyResources = "";
            this.ucOverUSMaxRMSLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem100,
            valueListItem101,
            valueListItem102});
            resources.ApplyResources(this.ucOverUSMaxRMSLineStyle, "ucOverUSMaxRMSLineStyle");
            this.ucOverUSMaxRMSLineStyle.Name = "ucOverUSMaxRMSLineStyle";
            // 
            // ucOverUSMaxRMSMinor
            // 
            this.ucOverUSMaxRMSMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverUSMaxRMSMinor, "ucOverUSMaxRMSMinor");
            this.ucOverUSMaxRMSMinor.Name = "ucOverUSMaxRMSMinor";
            // 
            // ucOverUSMaxRMSMajor
            // 
            this.ucOverUSMaxRMSMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverUSMaxRMSMajor, "ucOverUSMaxRMSMajor");
            this.ucOverUSMaxRMSMajor.Name = "ucOverUSMaxRMSMajor";
            // 
            // ucShowOverUSMaxRMS
            // 
            appearance23.FontData.BoldAsString = resources.GetString("resource.BoldAsString23");
            this.ucShowOverUSMaxRMS.Appearance = appearance23;
            this.ucShowOverUSMaxRMS.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucShowOverUSMaxRMS, "ucShowOverUSMaxRMS");
            this.ucShowOverUSMaxRMS.Name = "ucShowOverUSMaxRMS";
            // 
            // ultraLabel56
            // 
            resources.ApplyResources(this.ultraLabel56, "ultraLabel56");
            this.ultraLabel56.Name = "ultraLabel56";
            // 
            // nOverUSMaxRMSThikness
            // 
            resources.ApplyResources(this.nOverUSMaxRMSThikness, "nOverUSMaxRMSThikness");
            this.nOverUSMaxRMSThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nOverUSMaxRMSThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nOverUSMaxRMSThikness.Name = "nOverUSMaxRMSThikness";
            this.nOverUSMaxRMSThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ultraLabel57
            // 
            resources.ApplyResources(this.ultraLabel57, "ultraLabel57");
            this.ultraLabel57.Name = "ultraLabel57";
            // 
            // ucpOverUSMaxRMSColor
            // 
            this.ucpOverUSMaxRMSColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpOverUSMaxRMSColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            resources.ApplyResources(this.ucpOverUSMaxRMSColor, "ucpOverUSMaxRMSColor");
            this.ucpOverUSMaxRMSColor.Name = "ucpOverUSMaxRMSColor";
            // 
            // ultraLabel58
            // 
            resources.ApplyResources(this.ultraLabel58, "ultraLabel58");
            this.ultraLabel58.Name = "ultraLabel58";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.unOverUSCFY);
            this.groupBox5.Controls.Add(this.ucOverUSCFY);
            this.groupBox5.Controls.Add(this.ucOverUSCrestLineStyle);
            this.groupBox5.Controls.Add(this.ucOverUSCrestMinor);
            this.groupBox5.Controls.Add(this.ucOverUSCrestMajor);
            this.groupBox5.Controls.Add(this.ucShowOverUSCrest);
            this.groupBox5.Controls.Add(this.ultraLabel14);
            this.groupBox5.Controls.Add(this.nOverUSCrestThikness);
            this.groupBox5.Controls.Add(this.ultraLabel15);
            this.groupBox5.Controls.Add(this.ucpOverUSCrestColor);
            this.groupBox5.Controls.Add(this.ultraLabel16);
            this.groupBox5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // unOverUSCFY
            // 
            resources.ApplyResources(this.unOverUSCFY, "unOverUSCFY");
            this.unOverUSCFY.MinValue = ((object)(0));
            this.unOverUSCFY.Name = "unOverUSCFY";
            this.unOverUSCFY.PromptChar = ' ';
            // 
            // ucOverUSCFY
            // 
            this.ucOverUSCFY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverUSCFY, "ucOverUSCFY");
            this.ucOverUSCFY.Name = "ucOverUSCFY";
            // 
            // ucOverUSCrestLineStyle
            // 
            this.ucOverUSCrestLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.ucOverUSCrestLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem103.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem103, "valueListItem103");
            valueListItem103.ForceApplyResources = "";
            valueListItem104.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem104, "valueListItem104");
            valueListItem104.ForceApplyResources = "";
            valueListItem105.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem105, "valueListItem105");
            valueListItem105.ForceApplyResources = "";
            this.ucOverUSCrestLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem103,
            valueListItem104,
            valueListItem105});
            resources.ApplyResources(this.ucOverUSCrestLineStyle, "ucOverUSCrestLineStyle");
            this.ucOverUSCrestLineStyle.Name = "ucOverUSCrestLineStyle";
            // 
            // ucOverUSCrestMinor
            // 
            this.ucOverUSCrestMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverUSCrestMinor, "ucOverUSCrestMinor");
            this.ucOverUSCrestMinor.Name = "ucOverUSCrestMinor";
            // 
            // ucOverUSCrestMajor
            // 
            this.ucOverUSCrestMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverUSCrestMajor, "ucOverUSCrestMajor");
            this.ucOverUSCrestMajor.Name = "ucOverUSCrestMajor";
            // 
            // ucShowOverUSCrest
            // 
            appearance24.FontData.BoldAsString = resources.GetString("resource.BoldAsString24");
            this.ucShowOverUSCrest.Appearance = appearance24;
            this.ucShowOverUSCrest.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucShowOverUSCrest, "ucShowOverUSCrest");
            this.ucShowOverUSCrest.Name = "ucShowOverUSCrest";
            // 
            // ultraLabel14
            // 
            resources.ApplyResources(this.ultraLabel14, "ultraLabel14");
            this.ultraLabel14.Name = "ultraLabel14";
            // 
            // nOverUSCrestThikness
            // 
            resources.ApplyResources(this.nOverUSCrestThikness, "nOverUSCrestThikness");
            this.nOverUSCrestThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nOverUSCrestThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nOverUSCrestThikness.Name = "nOverUSCrestThikness";
            this.nOverUSCrestThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ultraLabel15
            // 
            resources.ApplyResources(this.ultraLabel15, "ultraLabel15");
            this.ultraLabel15.Name = "ultraLabel15";
            // 
            // ucpOverUSCrestColor
            // 
            this.ucpOverUSCrestColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpOverUSCrestColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            resources.ApplyResources(this.ucpOverUSCrestColor, "ucpOverUSCrestColor");
            this.ucpOverUSCrestColor.Name = "ucpOverUSCrestColor";
            // 
            // ultraLabel16
            // 
            resources.ApplyResources(this.ultraLabel16, "ultraLabel16");
            this.ultraLabel16.Name = "ultraLabel16";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.unOverUSPeakY);
            this.groupBox6.Controls.Add(this.ucOverUSPeakY);
            this.groupBox6.Controls.Add(this.ucOverUSPeakLineStyle);
            this.groupBox6.Controls.Add(this.ucOverUSPeakMinor);
            this.groupBox6.Controls.Add(this.ucOverUSPeakMajor);
            this.groupBox6.Controls.Add(this.ucShowOverUSPeak);
            this.groupBox6.Controls.Add(this.ultraLabel17);
            this.groupBox6.Controls.Add(this.nOverUSPeakThikness);
            this.groupBox6.Controls.Add(this.ultraLabel18);
            this.groupBox6.Controls.Add(this.ucpOverUSPeakColor);
            this.groupBox6.Controls.Add(this.ultraLabel19);
            this.groupBox6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // unOverUSPeakY
            // 
            resources.ApplyResources(this.unOverUSPeakY, "unOverUSPeakY");
            this.unOverUSPeakY.MinValue = ((object)(0));
            this.unOverUSPeakY.Name = "unOverUSPeakY";
            this.unOverUSPeakY.PromptChar = ' ';
            // 
            // ucOverUSPeakY
            // 
            this.ucOverUSPeakY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverUSPeakY, "ucOverUSPeakY");
            this.ucOverUSPeakY.Name = "ucOverUSPeakY";
            // 
            // ucOverUSPeakLineStyle
            // 
            this.ucOverUSPeakLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.ucOverUSPeakLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem106.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem106, "valueListItem106");
            valueListItem106.ForceApplyResources = "";
            valueListItem107.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem107, "valueListItem107");
            valueListItem107.ForceApplyResources = "";
            valueListItem108.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem108, "valueListItem108");
            valueListItem108.ForceApplyResources = "";
            this.ucOverUSPeakLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem106,
            valueListItem107,
            valueListItem108});
            resources.ApplyResources(this.ucOverUSPeakLineStyle, "ucOverUSPeakLineStyle");
            this.ucOverUSPeakLineStyle.Name = "ucOverUSPeakLineStyle";
            // 
            // ucOverUSPeakMinor
            // 
            this.ucOverUSPeakMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverUSPeakMinor, "ucOverUSPeakMinor");
            this.ucOverUSPeakMinor.Name = "ucOverUSPeakMinor";
            // 
            // ucOverUSPeakMajor
            // 
            this.ucOverUSPeakMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverUSPeakMajor, "ucOverUSPeakMajor");
            this.ucOverUSPeakMajor.Name = "ucOverUSPeakMajor";
            // 
            // ucShowOverUSPeak
            // 
            appearance25.FontData.BoldAsString = resources.GetString("resource.BoldAsString25");
            this.ucShowOverUSPeak.Appearance = appearance25;
            this.ucShowOverUSPeak.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucShowOverUSPeak, "ucShowOverUSPeak");
            this.ucShowOverUSPeak.Name = "ucShowOverUSPeak";
            // 
            // ultraLabel17
            // 
            resources.ApplyResources(this.ultraLabel17, "ultraLabel17");
            this.ultraLabel17.Name = "ultraLabel17";
            // 
            // nOverUSPeakThikness
            // 
            resources.ApplyResources(this.nOverUSPeakThikness, "nOverUSPeakThikness");
            this.nOverUSPeakThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nOverUSPeakThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nOverUSPeakThikness.Name = "nOverUSPeakThikness";
            this.nOverUSPeakThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ultraLabel18
            // 
            resources.ApplyResources(this.ultraLabel18, "ultraLabel18");
            this.ultraLabel18.Name = "ultraLabel18";
            // 
            // ucpOverUSPeakColor
            // 
            this.ucpOverUSPeakColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpOverUSPeakColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            resources.ApplyResources(this.ucpOverUSPeakColor, "ucpOverUSPeakColor");
            this.ucpOverUSPeakColor.Name = "ucpOverUSPeakColor";
            // 
            // ultraLabel19
            // 
            resources.ApplyResources(this.ultraLabel19, "ultraLabel19");
            this.ultraLabel19.Name = "ultraLabel19";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.unOverUSRMSY);
            this.groupBox7.Controls.Add(this.ucOverUSRMSY);
            this.groupBox7.Controls.Add(this.ucOverlayUSRMSLineStyle);
            this.groupBox7.Controls.Add(this.ucOverUSRMSMinor);
            this.groupBox7.Controls.Add(this.ucOverUSRMSMajor);
            this.groupBox7.Controls.Add(this.ucShowOverUSRMS);
            this.groupBox7.Controls.Add(this.ultraLabel20);
            this.groupBox7.Controls.Add(this.nOverUSRMSThikness);
            this.groupBox7.Controls.Add(this.ultraLabel21);
            this.groupBox7.Controls.Add(this.ucpOverUSRMSColor);
            this.groupBox7.Controls.Add(this.ultraLabel22);
            this.groupBox7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // unOverUSRMSY
            // 
            resources.ApplyResources(this.unOverUSRMSY, "unOverUSRMSY");
            this.unOverUSRMSY.MinValue = ((object)(0));
            this.unOverUSRMSY.Name = "unOverUSRMSY";
            this.unOverUSRMSY.PromptChar = ' ';
            // 
            // ucOverUSRMSY
            // 
            this.ucOverUSRMSY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverUSRMSY, "ucOverUSRMSY");
            this.ucOverUSRMSY.Name = "ucOverUSRMSY";
            // 
            // ucOverlayUSRMSLineStyle
            // 
            this.ucOverlayUSRMSLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.ucOverlayUSRMSLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem109.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem109, "valueListItem109");
            valueListItem109.ForceApplyResources = "";
            valueListItem110.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem110, "valueListItem110");
            valueListItem110.ForceApplyResources = "";
            valueListItem111.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem111, "valueListItem111");
            valueListItem111.ForceApplyResources = "";
            this.ucOverlayUSRMSLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem109,
            valueListItem110,
            valueListItem111});
            resources.ApplyResources(this.ucOverlayUSRMSLineStyle, "ucOverlayUSRMSLineStyle");
            this.ucOverlayUSRMSLineStyle.Name = "ucOverlayUSRMSLineStyle";
            // 
            // ucOverUSRMSMinor
            // 
            this.ucOverUSRMSMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverUSRMSMinor, "ucOverUSRMSMinor");
            this.ucOverUSRMSMinor.Name = "ucOverUSRMSMinor";
            // 
            // ucOverUSRMSMajor
            // 
            this.ucOverUSRMSMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverUSRMSMajor, "ucOverUSRMSMajor");
            this.ucOverUSRMSMajor.Name = "ucOverUSRMSMajor";
            // 
            // ucShowOverUSRMS
            // 
            appearance26.FontData.BoldAsString = resources.GetString("resource.BoldAsString26");
            this.ucShowOverUSRMS.Appearance = appearance26;
            this.ucShowOverUSRMS.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucShowOverUSRMS, "ucShowOverUSRMS");
            this.ucShowOverUSRMS.Name = "ucShowOverUSRMS";
            // 
            // ultraLabel20
            // 
            resources.ApplyResources(this.ultraLabel20, "ultraLabel20");
            this.ultraLabel20.Name = "ultraLabel20";
            // 
            // nOverUSRMSThikness
            // 
            resources.ApplyResources(this.nOverUSRMSThikness, "nOverUSRMSThikness");
            this.nOverUSRMSThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nOverUSRMSThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nOverUSRMSThikness.Name = "nOverUSRMSThikness";
            this.nOverUSRMSThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ultraLabel21
            // 
            resources.ApplyResources(this.ultraLabel21, "ultraLabel21");
            this.ultraLabel21.Name = "ultraLabel21";
            // 
            // ucpOverUSRMSColor
            // 
            this.ucpOverUSRMSColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpOverUSRMSColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            resources.ApplyResources(this.ucpOverUSRMSColor, "ucpOverUSRMSColor");
            this.ucpOverUSRMSColor.Name = "ucpOverUSRMSColor";
            // 
            // ultraLabel22
            // 
            resources.ApplyResources(this.ultraLabel22, "ultraLabel22");
            this.ultraLabel22.Name = "ultraLabel22";
            // 
            // ultraPanelOverAccelero.ClientArea
            // 
            this.ultraPanelOverAccelero.ClientArea.Controls.Add(this.groupBox19);
            this.ultraPanelOverAccelero.ClientArea.Controls.Add(this.groupBox20);
            this.ultraPanelOverAccelero.ClientArea.Controls.Add(this.groupBox21);
            this.ultraPanelOverAccelero.ClientArea.Controls.Add(this.groupBox22);
            resources.ApplyResources(this.ultraPanelOverAccelero, "ultraPanelOverAccelero");
            this.ultraPanelOverAccelero.Name = "ultraPanelOverAccelero";
            // 
            // groupBox19
            // 
            this.groupBox19.Controls.Add(this.unOverVibAccPeakY);
            this.groupBox19.Controls.Add(this.ucOverVibAccPeakY);
            this.groupBox19.Controls.Add(this.ucOverVibAccPeakLineStyle);
            this.groupBox19.Controls.Add(this.ucOverVibAccPeakMinor);
            this.groupBox19.Controls.Add(this.ucOverVibAccPeakMajor);
            this.groupBox19.Controls.Add(this.ucShowOverVibAccPeak);
            this.groupBox19.Controls.Add(this.ultraLabel59);
            this.groupBox19.Controls.Add(this.nOverVibAccPeakThikness);
            this.groupBox19.Controls.Add(this.ultraLabel60);
            this.groupBox19.Controls.Add(this.ucpOverVibAccPeakColor);
            this.groupBox19.Controls.Add(this.ultraLabel61);
            this.groupBox19.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox19, "groupBox19");
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.TabStop = false;
            // 
            // unOverVibAccPeakY
            // 
            resources.ApplyResources(this.unOverVibAccPeakY, "unOverVibAccPeakY");
            this.unOverVibAccPeakY.MinValue = ((object)(0));
            this.unOverVibAccPeakY.Name = "unOverVibAccPeakY";
            this.unOverVibAccPeakY.PromptChar = ' ';
            // 
            // ucOverVibAccPeakY
            // 
            this.ucOverVibAccPeakY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverVibAccPeakY, "ucOverVibAccPeakY");
            this.ucOverVibAccPeakY.Name = "ucOverVibAccPeakY";
            // 
            // ucOverVibAccPeakLineStyle
            // 
            this.ucOverVibAccPeakLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.ucOverVibAccPeakLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem112.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem112, "valueListItem19");
            valueListItem112.ForceApplyResources = "";
            valueListItem113.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem113, "valueListItem20");
            valueListItem113.ForceApplyResources = "";
            valueListItem114.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem114, "valueListItem21");
            valueListItem114.ForceApplyResources = "";
            this.ucOverVibAccPeakLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem112,
            valueListItem113,
            valueListItem114});
            resources.ApplyResources(this.ucOverVibAccPeakLineStyle, "ucOverVibAccPeakLineStyle");
            this.ucOverVibAccPeakLineStyle.Name = "ucOverVibAccPeakLineStyle";
            // 
            // ucOverVibAccPeakMinor
            // 
            this.ucOverVibAccPeakMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverVibAccPeakMinor, "ucOverVibAccPeakMinor");
            this.ucOverVibAccPeakMinor.Name = "ucOverVibAccPeakMinor";
            // 
            // ucOverVibAccPeakMajor
            // 
            this.ucOverVibAccPeakMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverVibAccPeakMajor, "ucOverVibAccPeakMajor");
            this.ucOverVibAccPeakMajor.Name = "ucOverVibAccPeakMajor";
            // 
            // ucShowOverVibAccPeak
            // 
            appearance27.FontData.BoldAsString = resources.GetString("resource.BoldAsString27");
            this.ucShowOverVibAccPeak.Appearance = appearance27;
            this.ucShowOverVibAccPeak.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucShowOverVibAccPeak, "ucShowOverVibAccPeak");
            this.ucShowOverVibAccPeak.Name = "ucShowOverVibAccPeak";
            // 
            // ultraLabel59
            // 
            resources.ApplyResources(this.ultraLabel59, "ultraLabel59");
            this.ultraLabel59.Name = "ultraLabel59";
            // 
            // nOverVibAccPeakThikness
            // 
            resources.ApplyResources(this.nOverVibAccPeakThikness, "nOverVibAccPeakThikness");
            this.nOverVibAccPeakThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nOverVibAccPeakThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nOverVibAccPeakThikness.Name = "nOverVibAccPeakThikness";
            this.nOverVibAccPeakThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ultraLabel60
            // 
            resources.ApplyResources(this.ultraLabel60, "ultraLabel60");
            this.ultraLabel60.Name = "ultraLabel60";
            // 
            // ucpOverVibAccPeakColor
            // 
            this.ucpOverVibAccPeakColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpOverVibAccPeakColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            resources.ApplyResources(this.ucpOverVibAccPeakColor, "ucpOverVibAccPeakColor");
            this.ucpOverVibAccPeakColor.Name = "ucpOverVibAccPeakColor";
            // 
            // ultraLabel61
            // 
            resources.ApplyResources(this.ultraLabel61, "ultraLabel61");
            this.ultraLabel61.Name = "ultraLabel61";
            // 
            // groupBox20
            // 
            this.groupBox20.Controls.Add(this.unOverVibAccCrestY);
            this.groupBox20.Controls.Add(this.ucOverVibAccCrestY);
            this.groupBox20.Controls.Add(this.ucOverVibAccCFLineStyle);
            this.groupBox20.Controls.Add(this.ucOverVibAccCrestMinor);
            this.groupBox20.Controls.Add(this.ucOverVibAccCrestMajor);
            this.groupBox20.Controls.Add(this.ucShowOverVibAccCrest);
            this.groupBox20.Controls.Add(this.ultraLabel62);
            this.groupBox20.Controls.Add(this.nOverVibAccCFThikness);
            this.groupBox20.Controls.Add(this.ultraLabel63);
            this.groupBox20.Controls.Add(this.ucpOverVibAccCrestColor);
            this.groupBox20.Controls.Add(this.ultraLabel64);
            this.groupBox20.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox20, "groupBox20");
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.TabStop = false;
            // 
            // unOverVibAccCrestY
            // 
            resources.ApplyResources(this.unOverVibAccCrestY, "unOverVibAccCrestY");
            this.unOverVibAccCrestY.MinValue = ((object)(0));
            this.unOverVibAccCrestY.Name = "unOverVibAccCrestY";
            this.unOverVibAccCrestY.PromptChar = ' ';
            // 
            // ucOverVibAccCrestY
            // 
            this.ucOverVibAccCrestY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverVibAccCrestY, "ucOverVibAccCrestY");
            this.ucOverVibAccCrestY.Name = "ucOverVibAccCrestY";
            // 
            // ucOverVibAccCFLineStyle
            // 
            this.ucOverVibAccCFLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.ucOverVibAccCFLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem115.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem115, "valueListItem25");
            valueListItem115.ForceApplyResources = "";
            valueListItem116.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem116, "valueListItem26");
            valueListItem116.ForceApplyResources = "";
            valueListItem117.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem117, "valueListItem27");
            valueListItem117.ForceApplyResources = "";
            this.ucOverVibAccCFLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem115,
            valueListItem116,
            valueListItem117});
            resources.ApplyResources(this.ucOverVibAccCFLineStyle, "ucOverVibAccCFLineStyle");
            this.ucOverVibAccCFLineStyle.Name = "ucOverVibAccCFLineStyle";
            // 
            // ucOverVibAccCrestMinor
            // 
            this.ucOverVibAccCrestMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverVibAccCrestMinor, "ucOverVibAccCrestMinor");
            this.ucOverVibAccCrestMinor.Name = "ucOverVibAccCrestMinor";
            // 
            // ucOverVibAccCrestMajor
            // 
            this.ucOverVibAccCrestMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverVibAccCrestMajor, "ucOverVibAccCrestMajor");
            this.ucOverVibAccCrestMajor.Name = "ucOverVibAccCrestMajor";
            // 
            // ucShowOverVibAccCrest
            // 
            appearance28.FontData.BoldAsString = resources.GetString("resource.BoldAsString28");
            this.ucShowOverVibAccCrest.Appearance = appearance28;
            this.ucShowOverVibAccCrest.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucShowOverVibAccCrest, "ucShowOverVibAccCrest");
            this.ucShowOverVibAccCrest.Name = "ucShowOverVibAccCrest";
            // 
            // ultraLabel62
            // 
            resources.ApplyResources(this.ultraLabel62, "ultraLabel62");
            this.ultraLabel62.Name = "ultraLabel62";
            // 
            // nOverVibAccCFThikness
            // 
            resources.ApplyResources(this.nOverVibAccCFThikness, "nOverVibAccCFThikness");
            this.nOverVibAccCFThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nOverVibAccCFThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nOverVibAccCFThikness.Name = "nOverVibAccCFThikness";
            this.nOverVibAccCFThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ultraLabel63
            // 
            resources.ApplyResources(this.ultraLabel63, "ultraLabel63");
            this.ultraLabel63.Name = "ultraLabel63";
            // 
            // ucpOverVibAccCrestColor
            // 
            this.ucpOverVibAccCrestColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpOverVibAccCrestColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            resources.ApplyResources(this.ucpOverVibAccCrestColor, "ucpOverVibAccCrestColor");
            this.ucpOverVibAccCrestColor.Name = "ucpOverVibAccCrestColor";
            // 
            // ultraLabel64
            // 
            resources.ApplyResources(this.ultraLabel64, "ultraLabel64");
            this.ultraLabel64.Name = "ultraLabel64";
            // 
            // groupBox21
            // 
            this.groupBox21.Controls.Add(this.unOverVibVeloRMSY);
            this.groupBox21.Controls.Add(this.ucOverVibVeloRMSY);
            this.groupBox21.Controls.Add(this.ucOverVibVeloRMSLineStyle);
            this.groupBox21.Controls.Add(this.ucOverVibVeloRMSMinor);
            this.groupBox21.Controls.Add(this.ucOverVibVeloRMSMajor);
            this.groupBox21.Controls.Add(this.ucShowOverVibVeloRMS);
            this.groupBox21.Controls.Add(this.ultraLabel65);
            this.groupBox21.Controls.Add(this.nOverVibVeloRMSThikness);
            this.groupBox21.Controls.Add(this.ultraLabel66);
            this.groupBox21.Controls.Add(this.ucpOverVibVeloRMSColor);
            this.groupBox21.Controls.Add(this.ultraLabel67);
            this.groupBox21.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox21, "groupBox21");
            this.groupBox21.Name = "groupBox21";
            this.groupBox21.TabStop = false;
            // 
            // unOverVibVeloRMSY
            // 
            resources.ApplyResources(this.unOverVibVeloRMSY, "unOverVibVeloRMSY");
            this.unOverVibVeloRMSY.MinValue = ((object)(0));
            this.unOverVibVeloRMSY.Name = "unOverVibVeloRMSY";
            this.unOverVibVeloRMSY.PromptChar = ' ';
            // 
            // ucOverVibVeloRMSY
            // 
            this.ucOverVibVeloRMSY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverVibVeloRMSY, "ucOverVibVeloRMSY");
            this.ucOverVibVeloRMSY.Name = "ucOverVibVeloRMSY";
            // 
            // ucOverVibVeloRMSLineStyle
            // 
            this.ucOverVibVeloRMSLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.ucOverVibVeloRMSLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem118.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem118, "valueListItem13");
            valueListItem118.ForceApplyResources = "";
            valueListItem119.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem119, "valueListItem14");
            valueListItem119.ForceApplyResources = "";
            valueListItem120.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem120, "valueListItem15");
            valueListItem120.ForceApplyResources = "";
            this.ucOverVibVeloRMSLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem118,
            valueListItem119,
            valueListItem120});
            resources.ApplyResources(this.ucOverVibVeloRMSLineStyle, "ucOverVibVeloRMSLineStyle");
            this.ucOverVibVeloRMSLineStyle.Name = "ucOverVibVeloRMSLineStyle";
            // 
            // ucOverVibVeloRMSMinor
            // 
            this.ucOverVibVeloRMSMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverVibVeloRMSMinor, "ucOverVibVeloRMSMinor");
            this.ucOverVibVeloRMSMinor.Name = "ucOverVibVeloRMSMinor";
            // 
            // ucOverVibVeloRMSMajor
            // 
            this.ucOverVibVeloRMSMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverVibVeloRMSMajor, "ucOverVibVeloRMSMajor");
            this.ucOverVibVeloRMSMajor.Name = "ucOverVibVeloRMSMajor";
            // 
            // ucShowOverVibVeloRMS
            // 
            appearance29.FontData.BoldAsString = resources.GetString("resource.BoldAsString29");
            this.ucShowOverVibVeloRMS.Appearance = appearance29;
            this.ucShowOverVibVeloRMS.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucShowOverVibVeloRMS, "ucShowOverVibVeloRMS");
            this.ucShowOverVibVeloRMS.Name = "ucShowOverVibVeloRMS";
            // 
            // ultraLabel65
            // 
            resources.ApplyResources(this.ultraLabel65, "ultraLabel65");
            this.ultraLabel65.Name = "ultraLabel65";
            // 
            // nOverVibVeloRMSThikness
            // 
            resources.ApplyResources(this.nOverVibVeloRMSThikness, "nOverVibVeloRMSThikness");
            this.nOverVibVeloRMSThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nOverVibVeloRMSThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nOverVibVeloRMSThikness.Name = "nOverVibVeloRMSThikness";
            this.nOverVibVeloRMSThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ultraLabel66
            // 
            resources.ApplyResources(this.ultraLabel66, "ultraLabel66");
            this.ultraLabel66.Name = "ultraLabel66";
            // 
            // ucpOverVibVeloRMSColor
            // 
            this.ucpOverVibVeloRMSColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpOverVibVeloRMSColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            resources.ApplyResources(this.ucpOverVibVeloRMSColor, "ucpOverVibVeloRMSColor");
            this.ucpOverVibVeloRMSColor.Name = "ucpOverVibVeloRMSColor";
            // 
            // ultraLabel67
            // 
            resources.ApplyResources(this.ultraLabel67, "ultraLabel67");
            this.ultraLabel67.Name = "ultraLabel67";
            // 
            // groupBox22
            // 
            this.groupBox22.Controls.Add(this.unOverVibAccRMSY);
            this.groupBox22.Controls.Add(this.ucOverVibAccRMSY);
            this.groupBox22.Controls.Add(this.ucOverVibRMSAccLineStyle);
            this.groupBox22.Controls.Add(this.ucOverVibAccRMSMinor);
            this.groupBox22.Controls.Add(this.ucOverVibAccRMSMajor);
            this.groupBox22.Controls.Add(this.ucShowOverVibAccRMS);
            this.groupBox22.Controls.Add(this.ultraLabel68);
            this.groupBox22.Controls.Add(this.nOverVibRMSAccThikness);
            this.groupBox22.Controls.Add(this.ultraLabel69);
            this.groupBox22.Controls.Add(this.ucpOverVibAccRMSColor);
            this.groupBox22.Controls.Add(this.ultraLabel70);
            this.groupBox22.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox22, "groupBox22");
            this.groupBox22.Name = "groupBox22";
            this.groupBox22.TabStop = false;
            // 
            // unOverVibAccRMSY
            // 
            resources.ApplyResources(this.unOverVibAccRMSY, "unOverVibAccRMSY");
            this.unOverVibAccRMSY.MinValue = ((object)(0));
            this.unOverVibAccRMSY.Name = "unOverVibAccRMSY";
            this.unOverVibAccRMSY.PromptChar = ' ';
            // 
            // ucOverVibAccRMSY
            // 
            this.ucOverVibAccRMSY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverVibAccRMSY, "ucOverVibAccRMSY");
            this.ucOverVibAccRMSY.Name = "ucOverVibAccRMSY";
            // 
            // ucOverVibRMSAccLineStyle
            // 
            this.ucOverVibRMSAccLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.ucOverVibRMSAccLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem121.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem121, "valueListItem43");
            valueListItem121.ForceApplyResources = "";
            valueListItem122.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem122, "valueListItem44");
            valueListItem122.ForceApplyResources = "";
            valueListItem123.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem123, "valueListItem45");
            valueListItem123.ForceApplyResources = "";
            this.ucOverVibRMSAccLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem121,
            valueListItem122,
            valueListItem123});
            resources.ApplyResources(this.ucOverVibRMSAccLineStyle, "ucOverVibRMSAccLineStyle");
            this.ucOverVibRMSAccLineStyle.Name = "ucOverVibRMSAccLineStyle";
            // 
            // ucOverVibAccRMSMinor
            // 
            this.ucOverVibAccRMSMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverVibAccRMSMinor, "ucOverVibAccRMSMinor");
            this.ucOverVibAccRMSMinor.Name = "ucOverVibAccRMSMinor";
            // 
            // ucOverVibAccRMSMajor
            // 
            this.ucOverVibAccRMSMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverVibAccRMSMajor, "ucOverVibAccRMSMajor");
            this.ucOverVibAccRMSMajor.Name = "ucOverVibAccRMSMajor";
            // 
            // ucShowOverVibAccRMS
            // 
            appearance30.FontData.BoldAsString = resources.GetString("resource.BoldAsString30");
            this.ucShowOverVibAccRMS.Appearance = appearance30;
            this.ucShowOverVibAccRMS.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucShowOverVibAccRMS, "ucShowOverVibAccRMS");
            this.ucShowOverVibAccRMS.Name = "ucShowOverVibAccRMS";
            // 
            // ultraLabel68
            // 
            resources.ApplyResources(this.ultraLabel68, "ultraLabel68");
            this.ultraLabel68.Name = "ultraLabel68";
            // 
            // nOverVibRMSAccThikness
            // 
            resources.ApplyResources(this.nOverVibRMSAccThikness, "nOverVibRMSAccThikness");
            this.nOverVibRMSAccThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nOverVibRMSAccThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nOverVibRMSAccThikness.Name = "nOverVibRMSAccThikness";
            this.nOverVibRMSAccThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ultraLabel69
            // 
            resources.ApplyResources(this.ultraLabel69, "ultraLabel69");
            this.ultraLabel69.Name = "ultraLabel69";
            // 
            // ucpOverVibAccRMSColor
            // 
            this.ucpOverVibAccRMSColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpOverVibAccRMSColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            resources.ApplyResources(this.ucpOverVibAccRMSColor, "ucpOverVibAccRMSColor");
            this.ucpOverVibAccRMSColor.Name = "ucpOverVibAccRMSColor";
            // 
            // ultraLabel70
            // 
            resources.ApplyResources(this.ultraLabel70, "ultraLabel70");
            this.ultraLabel70.Name = "ultraLabel70";
            // 
            // ultraPanelOverMFL.ClientArea
            // 
            this.ultraPanelOverMFL.ClientArea.Controls.Add(this.groupBox23);
            resources.ApplyResources(this.ultraPanelOverMFL, "ultraPanelOverMFL");
            this.ultraPanelOverMFL.Name = "ultraPanelOverMFL";
            // 
            // groupBox23
            // 
            this.groupBox23.Controls.Add(this.unOverMFLY);
            this.groupBox23.Controls.Add(this.ucOverMFLY);
            this.groupBox23.Controls.Add(this.ucOverMFLLineStyle);
            this.groupBox23.Controls.Add(this.ucOverMFLMinor);
            this.groupBox23.Controls.Add(this.ucOverMFLMajor);
            this.groupBox23.Controls.Add(this.ucShowOverMFL);
            this.groupBox23.Controls.Add(this.ultraLabel71);
            this.groupBox23.Controls.Add(this.nOverMFLThikness);
            this.groupBox23.Controls.Add(this.ultraLabel72);
            this.groupBox23.Controls.Add(this.ucpOverMFLColor);
            this.groupBox23.Controls.Add(this.ultraLabel73);
            this.groupBox23.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox23, "groupBox23");
            this.groupBox23.Name = "groupBox23";
            this.groupBox23.TabStop = false;
            // 
            // unOverMFLY
            // 
            resources.ApplyResources(this.unOverMFLY, "unOverMFLY");
            this.unOverMFLY.MinValue = ((object)(0));
            this.unOverMFLY.Name = "unOverMFLY";
            this.unOverMFLY.PromptChar = ' ';
            // 
            // ucOverMFLY
            // 
            this.ucOverMFLY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverMFLY, "ucOverMFLY");
            this.ucOverMFLY.Name = "ucOverMFLY";
            // 
            // ucOverMFLLineStyle
            // 
            this.ucOverMFLLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.ucOverMFLLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem124.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem124, "valueListItem40");
            valueListItem124.ForceApplyResources = "";
            valueListItem125.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem125, "valueListItem41");
            valueListItem125.ForceApplyResources = "";
            valueListItem126.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem126, "valueListItem42");
            valueListItem126.ForceApplyResources = "";
            this.ucOverMFLLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem124,
            valueListItem125,
            valueListItem126});
            resources.ApplyResources(this.ucOverMFLLineStyle, "ucOverMFLLineStyle");
            this.ucOverMFLLineStyle.Name = "ucOverMFLLineStyle";
            // 
            // ucOverMFLMinor
            // 
            this.ucOverMFLMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverMFLMinor, "ucOverMFLMinor");
            this.ucOverMFLMinor.Name = "ucOverMFLMinor";
            // 
            // ucOverMFLMajor
            // 
            this.ucOverMFLMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverMFLMajor, "ucOverMFLMajor");
            this.ucOverMFLMajor.Name = "ucOverMFLMajor";
            // 
            // ucShowOverMFL
            // 
            appearance31.FontData.BoldAsString = resources.GetString("resource.BoldAsString31");
            this.ucShowOverMFL.Appearance = appearance31;
            this.ucShowOverMFL.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucShowOverMFL, "ucShowOverMFL");
            this.ucShowOverMFL.Name = "ucShowOverMFL";
            // 
            // ultraLabel71
            // 
            resources.ApplyResources(this.ultraLabel71, "ultraLabel71");
            this.ultraLabel71.Name = "ultraLabel71";
            // 
            // nOverMFLThikness
            // 
            resources.ApplyResources(this.nOverMFLThikness, "nOverMFLThikness");
            this.nOverMFLThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nOverMFLThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nOverMFLThikness.Name = "nOverMFLThikness";
            this.nOverMFLThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ultraLabel72
            // 
            resources.ApplyResources(this.ultraLabel72, "ultraLabel72");
            this.ultraLabel72.Name = "ultraLabel72";
            // 
            // ucpOverMFLColor
            // 
            this.ucpOverMFLColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpOverMFLColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            resources.ApplyResources(this.ucpOverMFLColor, "ucpOverMFLColor");
            this.ucpOverMFLColor.Name = "ucpOverMFLColor";
            // 
            // ultraLabel73
            // 
            resources.ApplyResources(this.ultraLabel73, "ultraLabel73");
            this.ultraLabel73.Name = "ultraLabel73";
            // 
            // ultraPanelOverRPM.ClientArea
            // 
            this.ultraPanelOverRPM.ClientArea.Controls.Add(this.groupBox24);
            resources.ApplyResources(this.ultraPanelOverRPM, "ultraPanelOverRPM");
            this.ultraPanelOverRPM.Name = "ultraPanelOverRPM";
            // 
            // groupBox24
            // 
            this.groupBox24.Controls.Add(this.unOverRPMY);
            this.groupBox24.Controls.Add(this.ucOverRPMY);
            this.groupBox24.Controls.Add(this.ucOverRPMLineStyle);
            this.groupBox24.Controls.Add(this.ucOverRPMMinor);
            this.groupBox24.Controls.Add(this.ucOverRPMMajor);
            this.groupBox24.Controls.Add(this.ucShowOverRPM);
            this.groupBox24.Controls.Add(this.ultraLabel74);
            this.groupBox24.Controls.Add(this.nOverRPMThikness);
            this.groupBox24.Controls.Add(this.ultraLabel75);
            this.groupBox24.Controls.Add(this.ucpOverRPMColor);
            this.groupBox24.Controls.Add(this.ultraLabel76);
            this.groupBox24.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox24, "groupBox24");
            this.groupBox24.Name = "groupBox24";
            this.groupBox24.TabStop = false;
            // 
            // unOverRPMY
            // 
            resources.ApplyResources(this.unOverRPMY, "unOverRPMY");
            this.unOverRPMY.MinValue = ((object)(0));
            this.unOverRPMY.Name = "unOverRPMY";
            this.unOverRPMY.PromptChar = ' ';
            // 
            // ucOverRPMY
            // 
            this.ucOverRPMY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverRPMY, "ucOverRPMY");
            this.ucOverRPMY.Name = "ucOverRPMY";
            // 
            // ucOverRPMLineStyle
            // 
            this.ucOverRPMLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.ucOverRPMLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem127.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem127, "valueListItem52");
            valueListItem127.ForceApplyResources = "";
            valueListItem128.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem128, "valueListItem53");
            valueListItem128.ForceApplyResources = "";
            valueListItem129.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem129, "valueListItem54");
            valueListItem129.ForceApplyResources = "";
            this.ucOverRPMLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem127,
            valueListItem128,
            valueListItem129});
            resources.ApplyResources(this.ucOverRPMLineStyle, "ucOverRPMLineStyle");
            this.ucOverRPMLineStyle.Name = "ucOverRPMLineStyle";
            // 
            // ucOverRPMMinor
            // 
            this.ucOverRPMMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverRPMMinor, "ucOverRPMMinor");
            this.ucOverRPMMinor.Name = "ucOverRPMMinor";
            // 
            // ucOverRPMMajor
            // 
            this.ucOverRPMMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverRPMMajor, "ucOverRPMMajor");
            this.ucOverRPMMajor.Name = "ucOverRPMMajor";
            // 
            // ucShowOverRPM
            // 
            appearance32.FontData.BoldAsString = resources.GetString("resource.BoldAsString32");
            this.ucShowOverRPM.Appearance = appearance32;
            this.ucShowOverRPM.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucShowOverRPM, "ucShowOverRPM");
            this.ucShowOverRPM.Name = "ucShowOverRPM";
            // 
            // ultraLabel74
            // 
            resources.ApplyResources(this.ultraLabel74, "ultraLabel74");
            this.ultraLabel74.Name = "ultraLabel74";
            // 
            // nOverRPMThikness
            // 
            resources.ApplyResources(this.nOverRPMThikness, "nOverRPMThikness");
            this.nOverRPMThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nOverRPMThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nOverRPMThikness.Name = "nOverRPMThikness";
            this.nOverRPMThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ultraLabel75
            // 
            resources.ApplyResources(this.ultraLabel75, "ultraLabel75");
            this.ultraLabel75.Name = "ultraLabel75";
            // 
            // ucpOverRPMColor
            // 
            this.ucpOverRPMColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpOverRPMColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            resources.ApplyResources(this.ucpOverRPMColor, "ucpOverRPMColor");
            this.ucpOverRPMColor.Name = "ucpOverRPMColor";
            // 
            // ultraLabel76
            // 
            resources.ApplyResources(this.ultraLabel76, "ultraLabel76");
            this.ultraLabel76.Name = "ultraLabel76";
            // 
            // ultraPanelOverTemperature.ClientArea
            // 
            this.ultraPanelOverTemperature.ClientArea.Controls.Add(this.groupBox25);
            resources.ApplyResources(this.ultraPanelOverTemperature, "ultraPanelOverTemperature");
            this.ultraPanelOverTemperature.Name = "ultraPanelOverTemperature";
            // 
            // groupBox25
            // 
            this.groupBox25.Controls.Add(this.unOverTempValueY);
            this.groupBox25.Controls.Add(this.ucOverTempValueY);
            this.groupBox25.Controls.Add(this.ucOverTempLineStyle);
            this.groupBox25.Controls.Add(this.ucOverTempValueMinor);
            this.groupBox25.Controls.Add(this.ucOverTempValueMajor);
            this.groupBox25.Controls.Add(this.ucShowOverTempValue);
            this.groupBox25.Controls.Add(this.ultraLabel77);
            this.groupBox25.Controls.Add(this.nOverTempThikness);
            this.groupBox25.Controls.Add(this.ultraLabel78);
            this.groupBox25.Controls.Add(this.ucpOverTempValueColor);
            this.groupBox25.Controls.Add(this.ultraLabel79);
            this.groupBox25.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox25, "groupBox25");
            this.groupBox25.Name = "groupBox25";
            this.groupBox25.TabStop = false;
            // 
            // unOverTempValueY
            // 
            resources.ApplyResources(this.unOverTempValueY, "unOverTempValueY");
            this.unOverTempValueY.MinValue = ((object)(0));
            this.unOverTempValueY.Name = "unOverTempValueY";
            this.unOverTempValueY.PromptChar = ' ';
            // 
            // ucOverTempValueY
            // 
            this.ucOverTempValueY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverTempValueY, "ucOverTempValueY");
            this.ucOverTempValueY.Name = "ucOverTempValueY";
            // 
            // ucOverTempLineStyle
            // 
            this.ucOverTempLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.ucOverTempLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem130.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem130, "valueListItem49");
            valueListItem130.ForceApplyResources = "";
            valueListItem131.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem131, "valueListItem50");
            valueListItem131.ForceApplyResources = "";
            valueListItem132.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem132, "valueListItem51");
            valueListItem132.ForceApplyResources = "";
            this.ucOverTempLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem130,
            valueListItem131,
            valueListItem132});
            resources.ApplyResources(this.ucOverTempLineStyle, "ucOverTempLineStyle");
            this.ucOverTempLineStyle.Name = "ucOverTempLineStyle";
            // 
            // ucOverTempValueMinor
            // 
            this.ucOverTempValueMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverTempValueMinor, "ucOverTempValueMinor");
            this.ucOverTempValueMinor.Name = "ucOverTempValueMinor";
            // 
            // ucOverTempValueMajor
            // 
            this.ucOverTempValueMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucOverTempValueMajor, "ucOverTempValueMajor");
            this.ucOverTempValueMajor.Name = "ucOverTempValueMajor";
            // 
            // ucShowOverTempValue
            // 
            appearance33.FontData.BoldAsString = resources.GetString("resource.BoldAsString33");
            this.ucShowOverTempValue.Appearance = appearance33;
            this.ucShowOverTempValue.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Flat;
            resources.ApplyResources(this.ucShowOverTempValue, "ucShowOverTempValue");
            this.ucShowOverTempValue.Name = "ucShowOverTempValue";
            // 
            // ultraLabel77
            // 
            resources.ApplyResources(this.ultraLabel77, "ultraLabel77");
            this.ultraLabel77.Name = "ultraLabel77";
            // 
            // nOverTempThikness
            // 
            resources.ApplyResources(this.nOverTempThikness, "nOverTempThikness");
            this.nOverTempThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nOverTempThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nOverTempThikness.Name = "nOverTempThikness";
            this.nOverTempThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ultraLabel78
            // 
            resources.ApplyResources(this.ultraLabel78, "ultraLabel78");
            this.ultraLabel78.Name = "ultraLabel78";
            // 
            // ucpOverTempValueColor
            // 
            this.ucpOverTempValueColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpOverTempValueColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            resources.ApplyResources(this.ucpOverTempValueColor, "ucpOverTempValueColor");
        }
    }
}
