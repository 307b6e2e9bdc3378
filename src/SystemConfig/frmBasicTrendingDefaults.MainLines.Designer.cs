namespace UltraWave_Suite.SystemConfig
{
    public partial class frmBasicTrendingDefaults : System.Windows.Forms.Form
    {
        /// <summary>
        /// Every thickness spinner allows 1 to 5, and each line-style list holds three items.
        /// </summary>
        void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBasicTrendingDefaults));
            Infragistics.Win.ValueListItem valueListItem37 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem38 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem39 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem85 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem86 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem87 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem88 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem89 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem90 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem91 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem92 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem93 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem94 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem95 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem96 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem58 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem59 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem60 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem61 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem62 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem63 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem64 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem65 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem66 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem67 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem68 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem69 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem16 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem17 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem18 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem79 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem80 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem81 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            valueListItem37.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem37, "valueListItem37");
            valueListItem37.ForceApplyResources = "";
            valueListItem38.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem38, "valueListItem38");
            valueListItem38.ForceApplyResources = "";
            valueListItem39.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem39, "valueListItem39");
            valueListItem39.ForceApplyResources = "";
            this.ucLubeSenseGreaseQtyLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem37,
            valueListItem38,
            valueListItem39});
            resources.ApplyResources(this.ucLubeSenseGreaseQtyLineStyle, "ucLubeSenseGreaseQtyLineStyle");
            this.ucLubeSenseGreaseQtyLineStyle.Name = "ucLubeSenseGreaseQtyLineStyle";
            this.ucLubeSenseGreaseQtyMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucLubeSenseGreaseQtyMinor, "ucLubeSenseGreaseQtyMinor");
            this.ucLubeSenseGreaseQtyMinor.Name = "ucLubeSenseGreaseQtyMinor";
            this.ucLubeSenseGreaseQtyMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucLubeSenseGreaseQtyMajor, "ucLubeSenseGreaseQtyMajor");
            this.ucLubeSenseGreaseQtyMajor.Name = "ucLubeSenseGreaseQtyMajor";
            appearance10.FontData.BoldAsString = resources.GetString("resource.BoldAsString4");
            this.ucShowLubeSenseGreaseQty.Appearance = appearance10;
            this.ucShowLubeSenseGreaseQty.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucShowLubeSenseGreaseQty, "ucShowLubeSenseGreaseQty");
            this.ucShowLubeSenseGreaseQty.Name = "ucShowLubeSenseGreaseQty";
            resources.ApplyResources(this.ultraLabel98, "ultraLabel98");
            this.ultraLabel98.Name = "ultraLabel98";
            resources.ApplyResources(this.nLubeSenseGreaseQtyThikness, "nLubeSenseGreaseQtyThikness");
            this.nLubeSenseGreaseQtyThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nLubeSenseGreaseQtyThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nLubeSenseGreaseQtyThikness.Name = "nLubeSenseGreaseQtyThikness";
            this.nLubeSenseGreaseQtyThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            resources.ApplyResources(this.ultraLabel99, "ultraLabel99");
            this.ultraLabel99.Name = "ultraLabel99";
            this.ucpLubeSenseGreaseQtyColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpLubeSenseGreaseQtyColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpLubeSenseGreaseQtyColor, "ucpLubeSenseGreaseQtyColor");
            this.ucpLubeSenseGreaseQtyColor.Name = "ucpLubeSenseGreaseQtyColor";
            resources.ApplyResources(this.ultraLabel100, "ultraLabel100");
            this.ultraLabel100.Name = "ultraLabel100";
            this.ultraPanelUS.ClientArea.Controls.Add(this.groupBox8);
            this.ultraPanelUS.ClientArea.Controls.Add(this.groupBox3);
            this.ultraPanelUS.ClientArea.Controls.Add(this.groupBox2);
            this.ultraPanelUS.ClientArea.Controls.Add(this.groupBox4);
            resources.ApplyResources(this.ultraPanelUS, "ultraPanelUS");
            this.ultraPanelUS.Name = "ultraPanelUS";
            this.groupBox8.Controls.Add(this.unMainUSPeakY);
            this.groupBox8.Controls.Add(this.ucMainUSPeakY);
            this.groupBox8.Controls.Add(this.ucUSPeakLineStyle);
            this.groupBox8.Controls.Add(this.ucUSPeakMinor);
            this.groupBox8.Controls.Add(this.ucUSPeakMajor);
            this.groupBox8.Controls.Add(this.ucShowUSPeak);
            this.groupBox8.Controls.Add(this.ultraLabel24);
            this.groupBox8.Controls.Add(this.nUSPeakThikness);
            this.groupBox8.Controls.Add(this.ultraLabel25);
            this.groupBox8.Controls.Add(this.ucpUSPeakColor);
            this.groupBox8.Controls.Add(this.ultraLabel26);
            this.groupBox8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox8, "groupBox8");
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.TabStop = false;
            resources.ApplyResources(this.unMainUSPeakY, "unMainUSPeakY");
            this.unMainUSPeakY.MinValue = ((object)(0));
            this.unMainUSPeakY.Name = "unMainUSPeakY";
            this.unMainUSPeakY.PromptChar = ' ';
            this.ucMainUSPeakY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucMainUSPeakY, "ucMainUSPeakY");
            this.ucMainUSPeakY.Name = "ucMainUSPeakY";
            this.ucUSPeakLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucUSPeakLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem85.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem85, "valueListItem85");
            valueListItem85.ForceApplyResources = "";
            valueListItem86.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem86, "valueListItem86");
            valueListItem86.ForceApplyResources = "";
            valueListItem87.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem87, "valueListItem87");
            valueListItem87.ForceApplyResources = "";
            this.ucUSPeakLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem85,
            valueListItem86,
            valueListItem87});
            resources.ApplyResources(this.ucUSPeakLineStyle, "ucUSPeakLineStyle");
            this.ucUSPeakLineStyle.Name = "ucUSPeakLineStyle";
            this.ucUSPeakMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucUSPeakMinor, "ucUSPeakMinor");
            this.ucUSPeakMinor.Name = "ucUSPeakMinor";
            this.ucUSPeakMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucUSPeakMajor, "ucUSPeakMajor");
            this.ucUSPeakMajor.Name = "ucUSPeakMajor";
            appearance11.FontData.BoldAsString = resources.GetString("resource.BoldAsString5");
            this.ucShowUSPeak.Appearance = appearance11;
            this.ucShowUSPeak.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucShowUSPeak, "ucShowUSPeak");
            this.ucShowUSPeak.Name = "ucShowUSPeak";
            resources.ApplyResources(this.ultraLabel24, "ultraLabel24");
            this.ultraLabel24.Name = "ultraLabel24";
            resources.ApplyResources(this.nUSPeakThikness, "nUSPeakThikness");
            this.nUSPeakThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nUSPeakThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nUSPeakThikness.Name = "nUSPeakThikness";
            this.nUSPeakThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            resources.ApplyResources(this.ultraLabel25, "ultraLabel25");
            this.ultraLabel25.Name = "ultraLabel25";
            this.ucpUSPeakColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpUSPeakColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpUSPeakColor, "ucpUSPeakColor");
            this.ucpUSPeakColor.Name = "ucpUSPeakColor";
            resources.ApplyResources(this.ultraLabel26, "ultraLabel26");
            this.ultraLabel26.Name = "ultraLabel26";
            this.groupBox3.Controls.Add(this.unMainUSCrestY);
            this.groupBox3.Controls.Add(this.ucMainUSCrestY);
            this.groupBox3.Controls.Add(this.ucUSCrestLineStyle);
            this.groupBox3.Controls.Add(this.ucUSCrestMinor);
            this.groupBox3.Controls.Add(this.ucUSCrestMajor);
            this.groupBox3.Controls.Add(this.ucShowUSCrest);
            this.groupBox3.Controls.Add(this.ultraLabel7);
            this.groupBox3.Controls.Add(this.nUSCrestThikness);
            this.groupBox3.Controls.Add(this.ultraLabel8);
            this.groupBox3.Controls.Add(this.ucpUSCrestColor);
            this.groupBox3.Controls.Add(this.ultraLabel9);
            this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            resources.ApplyResources(this.unMainUSCrestY, "unMainUSCrestY");
            this.unMainUSCrestY.MinValue = ((object)(0));
            this.unMainUSCrestY.Name = "unMainUSCrestY";
            this.unMainUSCrestY.PromptChar = ' ';
            this.ucMainUSCrestY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucMainUSCrestY, "ucMainUSCrestY");
            this.ucMainUSCrestY.Name = "ucMainUSCrestY";
            this.ucUSCrestLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucUSCrestLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem88.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem88, "valueListItem88");
            valueListItem88.ForceApplyResources = "";
            valueListItem89.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem89, "valueListItem89");
            valueListItem89.ForceApplyResources = "";
            valueListItem90.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem90, "valueListItem90");
            valueListItem90.ForceApplyResources = "";
            this.ucUSCrestLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem88,
            valueListItem89,
            valueListItem90});
            resources.ApplyResources(this.ucUSCrestLineStyle, "ucUSCrestLineStyle");
            this.ucUSCrestLineStyle.Name = "ucUSCrestLineStyle";
            this.ucUSCrestMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucUSCrestMinor, "ucUSCrestMinor");
            this.ucUSCrestMinor.Name = "ucUSCrestMinor";
            this.ucUSCrestMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucUSCrestMajor, "ucUSCrestMajor");
            this.ucUSCrestMajor.Name = "ucUSCrestMajor";
            appearance12.FontData.BoldAsString = resources.GetString("resource.BoldAsString6");
            this.ucShowUSCrest.Appearance = appearance12;
            this.ucShowUSCrest.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucShowUSCrest, "ucShowUSCrest");
            this.ucShowUSCrest.Name = "ucShowUSCrest";
            resources.ApplyResources(this.ultraLabel7, "ultraLabel7");
            this.ultraLabel7.Name = "ultraLabel7";
            resources.ApplyResources(this.nUSCrestThikness, "nUSCrestThikness");
            this.nUSCrestThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nUSCrestThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nUSCrestThikness.Name = "nUSCrestThikness";
            this.nUSCrestThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            resources.ApplyResources(this.ultraLabel8, "ultraLabel8");
            this.ultraLabel8.Name = "ultraLabel8";
            this.ucpUSCrestColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpUSCrestColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpUSCrestColor, "ucpUSCrestColor");
            this.ucpUSCrestColor.Name = "ucpUSCrestColor";
            resources.ApplyResources(this.ultraLabel9, "ultraLabel9");
            this.ultraLabel9.Name = "ultraLabel9";
            this.groupBox2.Controls.Add(this.unMainUSMaxRMSY);
            this.groupBox2.Controls.Add(this.ucMainUSMaxRMSY);
            this.groupBox2.Controls.Add(this.ucUSMaxRMSLineStyle);
            this.groupBox2.Controls.Add(this.ucUSMaxRMSMinor);
            this.groupBox2.Controls.Add(this.ucUSMaxRMSMajor);
            this.groupBox2.Controls.Add(this.ucShowUSMaxRMS);
            this.groupBox2.Controls.Add(this.ultraLabel4);
            this.groupBox2.Controls.Add(this.nUSMaxRMSThikness);
            this.groupBox2.Controls.Add(this.ultraLabel5);
            this.groupBox2.Controls.Add(this.ucpUSMaxRMSColor);
            this.groupBox2.Controls.Add(this.ultraLabel6);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            resources.ApplyResources(this.unMainUSMaxRMSY, "unMainUSMaxRMSY");
            this.unMainUSMaxRMSY.MinValue = ((object)(0));
            this.unMainUSMaxRMSY.Name = "unMainUSMaxRMSY";
            this.unMainUSMaxRMSY.PromptChar = ' ';
            this.ucMainUSMaxRMSY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucMainUSMaxRMSY, "ucMainUSMaxRMSY");
            this.ucMainUSMaxRMSY.Name = "ucMainUSMaxRMSY";
            this.ucUSMaxRMSLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucUSMaxRMSLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem91.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem91, "valueListItem91");
            valueListItem91.ForceApplyResources = "";
            valueListItem92.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem92, "valueListItem92");
            valueListItem92.ForceApplyResources = "";
            valueListItem93.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem93, "valueListItem93");
            valueListItem93.ForceApplyResources = "";
            this.ucUSMaxRMSLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem91,
            valueListItem92,
            valueListItem93});
            resources.ApplyResources(this.ucUSMaxRMSLineStyle, "ucUSMaxRMSLineStyle");
            this.ucUSMaxRMSLineStyle.Name = "ucUSMaxRMSLineStyle";
            this.ucUSMaxRMSMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucUSMaxRMSMinor, "ucUSMaxRMSMinor");
            this.ucUSMaxRMSMinor.Name = "ucUSMaxRMSMinor";
            this.ucUSMaxRMSMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucUSMaxRMSMajor, "ucUSMaxRMSMajor");
            this.ucUSMaxRMSMajor.Name = "ucUSMaxRMSMajor";
            appearance13.FontData.BoldAsString = resources.GetString("resource.BoldAsString7");
            this.ucShowUSMaxRMS.Appearance = appearance13;
            this.ucShowUSMaxRMS.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucShowUSMaxRMS, "ucShowUSMaxRMS");
            this.ucShowUSMaxRMS.Name = "ucShowUSMaxRMS";
            resources.ApplyResources(this.ultraLabel4, "ultraLabel4");
            this.ultraLabel4.Name = "ultraLabel4";
            resources.ApplyResources(this.nUSMaxRMSThikness, "nUSMaxRMSThikness");
            this.nUSMaxRMSThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nUSMaxRMSThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nUSMaxRMSThikness.Name = "nUSMaxRMSThikness";
            this.nUSMaxRMSThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            resources.ApplyResources(this.ultraLabel5, "ultraLabel5");
            this.ultraLabel5.Name = "ultraLabel5";
            this.ucpUSMaxRMSColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpUSMaxRMSColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpUSMaxRMSColor, "ucpUSMaxRMSColor");
            this.ucpUSMaxRMSColor.Name = "ucpUSMaxRMSColor";
            resources.ApplyResources(this.ultraLabel6, "ultraLabel6");
            this.ultraLabel6.Name = "ultraLabel6";
            this.groupBox4.Controls.Add(this.unMainUSRmsY);
            this.groupBox4.Controls.Add(this.ucMainUSRMSY);
            this.groupBox4.Controls.Add(this.ucUSRMSLineStyle);
            this.groupBox4.Controls.Add(this.ucUSRmsMinor);
            this.groupBox4.Controls.Add(this.ucUSRmsMajor);
            this.groupBox4.Controls.Add(this.ucShowUSRMS);
            this.groupBox4.Controls.Add(this.ultraLabel10);
            this.groupBox4.Controls.Add(this.nUSRMSThikness);
            this.groupBox4.Controls.Add(this.ultraLabel11);
            this.groupBox4.Controls.Add(this.ucpUSRMSColor);
            this.groupBox4.Controls.Add(this.ultraLabel12);
            this.groupBox4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            resources.ApplyResources(this.unMainUSRmsY, "unMainUSRmsY");
            this.unMainUSRmsY.MinValue = ((object)(0));
            this.unMainUSRmsY.Name = "unMainUSRmsY";
            this.unMainUSRmsY.PromptChar = ' ';
            this.ucMainUSRMSY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucMainUSRMSY, "ucMainUSRMSY");
            this.ucMainUSRMSY.Name = "ucMainUSRMSY";
            this.ucUSRMSLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucUSRMSLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem94.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem94, "valueListItem94");
            valueListItem94.ForceApplyResources = "";
            valueListItem95.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem95, "valueListItem95");
            valueListItem95.ForceApplyResources = "";
            valueListItem96.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem96, "valueListItem96");
            valueListItem96.ForceApplyResources = "";
            this.ucUSRMSLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem94,
            valueListItem95,
            valueListItem96});
            resources.ApplyResources(this.ucUSRMSLineStyle, "ucUSRMSLineStyle");
            this.ucUSRMSLineStyle.Name = "ucUSRMSLineStyle";
            this.ucUSRmsMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucUSRmsMinor, "ucUSRmsMinor");
            this.ucUSRmsMinor.Name = "ucUSRmsMinor";
            this.ucUSRmsMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucUSRmsMajor, "ucUSRmsMajor");
            this.ucUSRmsMajor.Name = "ucUSRmsMajor";
            appearance14.FontData.BoldAsString = resources.GetString("resource.BoldAsString8");
            this.ucShowUSRMS.Appearance = appearance14;
            this.ucShowUSRMS.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucShowUSRMS, "ucShowUSRMS");
            this.ucShowUSRMS.Name = "ucShowUSRMS";
            resources.ApplyResources(this.ultraLabel10, "ultraLabel10");
            this.ultraLabel10.Name = "ultraLabel10";
            resources.ApplyResources(this.nUSRMSThikness, "nUSRMSThikness");
            this.nUSRMSThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nUSRMSThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nUSRMSThikness.Name = "nUSRMSThikness";
            this.nUSRMSThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            resources.ApplyResources(this.ultraLabel11, "ultraLabel11");
            this.ultraLabel11.Name = "ultraLabel11";
            this.ucpUSRMSColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpUSRMSColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpUSRMSColor, "ucpUSRMSColor");
            this.ucpUSRMSColor.Name = "ucpUSRMSColor";
            resources.ApplyResources(this.ultraLabel12, "ultraLabel12");
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraPanelAccelero.ClientArea.Controls.Add(this.groupBox9);
            this.ultraPanelAccelero.ClientArea.Controls.Add(this.groupBox10);
            this.ultraPanelAccelero.ClientArea.Controls.Add(this.groupBox11);
            this.ultraPanelAccelero.ClientArea.Controls.Add(this.groupBox12);
            resources.ApplyResources(this.ultraPanelAccelero, "ultraPanelAccelero");
            this.ultraPanelAccelero.Name = "ultraPanelAccelero";
            this.groupBox9.Controls.Add(this.unMainVibAccPeakY);
            this.groupBox9.Controls.Add(this.ucMainVibAccPeakY);
            this.groupBox9.Controls.Add(this.ucVibPeakAccLineStyle);
            this.groupBox9.Controls.Add(this.ucVibAccPeakMinor);
            this.groupBox9.Controls.Add(this.ucVibAccPeakMajor);
            this.groupBox9.Controls.Add(this.ucShowVibAccPeak);
            this.groupBox9.Controls.Add(this.ultraLabel27);
            this.groupBox9.Controls.Add(this.nVibPeakAccThikness);
            this.groupBox9.Controls.Add(this.ultraLabel28);
            this.groupBox9.Controls.Add(this.ucpVibAccPeakColor);
            this.groupBox9.Controls.Add(this.ultraLabel29);
            this.groupBox9.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox9, "groupBox9");
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.TabStop = false;
            resources.ApplyResources(this.unMainVibAccPeakY, "unMainVibAccPeakY");
            this.unMainVibAccPeakY.MinValue = ((object)(0));
            this.unMainVibAccPeakY.Name = "unMainVibAccPeakY";
            this.unMainVibAccPeakY.PromptChar = ' ';
            this.ucMainVibAccPeakY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucMainVibAccPeakY, "ucMainVibAccPeakY");
            this.ucMainVibAccPeakY.Name = "ucMainVibAccPeakY";
            this.ucVibPeakAccLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucVibPeakAccLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem58.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem58, "valueListItem58");
            valueListItem58.ForceApplyResources = "";
            valueListItem59.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem59, "valueListItem59");
            valueListItem59.ForceApplyResources = "";
            valueListItem60.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem60, "valueListItem60");
            valueListItem60.ForceApplyResources = "";
            this.ucVibPeakAccLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem58,
            valueListItem59,
            valueListItem60});
            resources.ApplyResources(this.ucVibPeakAccLineStyle, "ucVibPeakAccLineStyle");
            this.ucVibPeakAccLineStyle.Name = "ucVibPeakAccLineStyle";
            this.ucVibAccPeakMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucVibAccPeakMinor, "ucVibAccPeakMinor");
            this.ucVibAccPeakMinor.Name = "ucVibAccPeakMinor";
            this.ucVibAccPeakMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucVibAccPeakMajor, "ucVibAccPeakMajor");
            this.ucVibAccPeakMajor.Name = "ucVibAccPeakMajor";
            appearance15.FontData.BoldAsString = resources.GetString("resource.BoldAsString9");
            this.ucShowVibAccPeak.Appearance = appearance15;
            this.ucShowVibAccPeak.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucShowVibAccPeak, "ucShowVibAccPeak");
            this.ucShowVibAccPeak.Name = "ucShowVibAccPeak";
            resources.ApplyResources(this.ultraLabel27, "ultraLabel27");
            this.ultraLabel27.Name = "ultraLabel27";
            resources.ApplyResources(this.nVibPeakAccThikness, "nVibPeakAccThikness");
            this.nVibPeakAccThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nVibPeakAccThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nVibPeakAccThikness.Name = "nVibPeakAccThikness";
            this.nVibPeakAccThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            resources.ApplyResources(this.ultraLabel28, "ultraLabel28");
            this.ultraLabel28.Name = "ultraLabel28";
            this.ucpVibAccPeakColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpVibAccPeakColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpVibAccPeakColor, "ucpVibAccPeakColor");
            this.ucpVibAccPeakColor.Name = "ucpVibAccPeakColor";
            resources.ApplyResources(this.ultraLabel29, "ultraLabel29");
            this.ultraLabel29.Name = "ultraLabel29";
            this.groupBox10.Controls.Add(this.unMainVibAccCrestY);
            this.groupBox10.Controls.Add(this.ucMainVibAccCrestY);
            this.groupBox10.Controls.Add(this.ucVibCFAccLineStyle);
            this.groupBox10.Controls.Add(this.ucVibAccCrestMinor);
            this.groupBox10.Controls.Add(this.ucVibAccCrestMajor);
            this.groupBox10.Controls.Add(this.ucShowVibAccCrest);
            this.groupBox10.Controls.Add(this.ultraLabel30);
            this.groupBox10.Controls.Add(this.nVibCFAccThikness);
            this.groupBox10.Controls.Add(this.ultraLabel31);
            this.groupBox10.Controls.Add(this.ucpVibAccCrestColor);
            this.groupBox10.Controls.Add(this.ultraLabel32);
            this.groupBox10.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox10, "groupBox10");
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.TabStop = false;
            resources.ApplyResources(this.unMainVibAccCrestY, "unMainVibAccCrestY");
            this.unMainVibAccCrestY.MinValue = ((object)(0));
            this.unMainVibAccCrestY.Name = "unMainVibAccCrestY";
            this.unMainVibAccCrestY.PromptChar = ' ';
            this.ucMainVibAccCrestY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucMainVibAccCrestY, "ucMainVibAccCrestY");
            this.ucMainVibAccCrestY.Name = "ucMainVibAccCrestY";
            this.ucVibCFAccLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucVibCFAccLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem61.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem61, "valueListItem61");
            valueListItem61.ForceApplyResources = "";
            valueListItem62.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem62, "valueListItem62");
            valueListItem62.ForceApplyResources = "";
            valueListItem63.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem63, "valueListItem63");
            valueListItem63.ForceApplyResources = "";
            this.ucVibCFAccLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem61,
            valueListItem62,
            valueListItem63});
            resources.ApplyResources(this.ucVibCFAccLineStyle, "ucVibCFAccLineStyle");
            this.ucVibCFAccLineStyle.Name = "ucVibCFAccLineStyle";
            this.ucVibAccCrestMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucVibAccCrestMinor, "ucVibAccCrestMinor");
            this.ucVibAccCrestMinor.Name = "ucVibAccCrestMinor";
            this.ucVibAccCrestMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucVibAccCrestMajor, "ucVibAccCrestMajor");
            this.ucVibAccCrestMajor.Name = "ucVibAccCrestMajor";
            appearance16.FontData.BoldAsString = resources.GetString("resource.BoldAsString10");
            this.ucShowVibAccCrest.Appearance = appearance16;
            this.ucShowVibAccCrest.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucShowVibAccCrest, "ucShowVibAccCrest");
            this.ucShowVibAccCrest.Name = "ucShowVibAccCrest";
            resources.ApplyResources(this.ultraLabel30, "ultraLabel30");
            this.ultraLabel30.Name = "ultraLabel30";
            resources.ApplyResources(this.nVibCFAccThikness, "nVibCFAccThikness");
            this.nVibCFAccThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nVibCFAccThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nVibCFAccThikness.Name = "nVibCFAccThikness";
            this.nVibCFAccThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            resources.ApplyResources(this.ultraLabel31, "ultraLabel31");
            this.ultraLabel31.Name = "ultraLabel31";
            this.ucpVibAccCrestColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpVibAccCrestColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpVibAccCrestColor, "ucpVibAccCrestColor");
            this.ucpVibAccCrestColor.Name = "ucpVibAccCrestColor";
            resources.ApplyResources(this.ultraLabel32, "ultraLabel32");
            this.ultraLabel32.Name = "ultraLabel32";
            this.groupBox11.Controls.Add(this.unMainVibVeloRMSY);
            this.groupBox11.Controls.Add(this.ucMainVibVeloRMSY);
            this.groupBox11.Controls.Add(this.ucVibRMSVeloLineStyle);
            this.groupBox11.Controls.Add(this.ucVibVeloRMSMinor);
            this.groupBox11.Controls.Add(this.ucVibVeloRMSMajor);
            this.groupBox11.Controls.Add(this.ucShowVibVeloRMS);
            this.groupBox11.Controls.Add(this.ultraLabel33);
            this.groupBox11.Controls.Add(this.nVibRmsVeloThikness);
            this.groupBox11.Controls.Add(this.ultraLabel34);
            this.groupBox11.Controls.Add(this.ucpVibVeloRMSColor);
            this.groupBox11.Controls.Add(this.ultraLabel35);
            this.groupBox11.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox11, "groupBox11");
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.TabStop = false;
            resources.ApplyResources(this.unMainVibVeloRMSY, "unMainVibVeloRMSY");
            this.unMainVibVeloRMSY.MinValue = ((object)(0));
            this.unMainVibVeloRMSY.Name = "unMainVibVeloRMSY";
            this.unMainVibVeloRMSY.PromptChar = ' ';
            this.ucMainVibVeloRMSY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucMainVibVeloRMSY, "ucMainVibVeloRMSY");
            this.ucMainVibVeloRMSY.Name = "ucMainVibVeloRMSY";
            this.ucVibRMSVeloLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucVibRMSVeloLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem64.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem64, "valueListItem64");
            valueListItem64.ForceApplyResources = "";
            valueListItem65.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem65, "valueListItem65");
            valueListItem65.ForceApplyResources = "";
            valueListItem66.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem66, "valueListItem66");
            valueListItem66.ForceApplyResources = "";
            this.ucVibRMSVeloLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem64,
            valueListItem65,
            valueListItem66});
            resources.ApplyResources(this.ucVibRMSVeloLineStyle, "ucVibRMSVeloLineStyle");
            this.ucVibRMSVeloLineStyle.Name = "ucVibRMSVeloLineStyle";
            this.ucVibVeloRMSMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucVibVeloRMSMinor, "ucVibVeloRMSMinor");
            this.ucVibVeloRMSMinor.Name = "ucVibVeloRMSMinor";
            this.ucVibVeloRMSMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucVibVeloRMSMajor, "ucVibVeloRMSMajor");
            this.ucVibVeloRMSMajor.Name = "ucVibVeloRMSMajor";
            appearance17.FontData.BoldAsString = resources.GetString("resource.BoldAsString11");
            this.ucShowVibVeloRMS.Appearance = appearance17;
            this.ucShowVibVeloRMS.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucShowVibVeloRMS, "ucShowVibVeloRMS");
            this.ucShowVibVeloRMS.Name = "ucShowVibVeloRMS";
            resources.ApplyResources(this.ultraLabel33, "ultraLabel33");
            this.ultraLabel33.Name = "ultraLabel33";
            resources.ApplyResources(this.nVibRmsVeloThikness, "nVibRmsVeloThikness");
            this.nVibRmsVeloThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nVibRmsVeloThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nVibRmsVeloThikness.Name = "nVibRmsVeloThikness";
            this.nVibRmsVeloThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            resources.ApplyResources(this.ultraLabel34, "ultraLabel34");
            this.ultraLabel34.Name = "ultraLabel34";
            this.ucpVibVeloRMSColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpVibVeloRMSColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpVibVeloRMSColor, "ucpVibVeloRMSColor");
            this.ucpVibVeloRMSColor.Name = "ucpVibVeloRMSColor";
            resources.ApplyResources(this.ultraLabel35, "ultraLabel35");
            this.ultraLabel35.Name = "ultraLabel35";
            this.groupBox12.Controls.Add(this.unMainVibAccRMSY);
            this.groupBox12.Controls.Add(this.ucMainVibAccRMSY);
            this.groupBox12.Controls.Add(this.ucVibRMSAccLineStyle);
            this.groupBox12.Controls.Add(this.ucVibAccRMSMinor);
            this.groupBox12.Controls.Add(this.ucVibAccRMSMajor);
            this.groupBox12.Controls.Add(this.ucShowVibAccRMS);
            this.groupBox12.Controls.Add(this.ultraLabel36);
            this.groupBox12.Controls.Add(this.nVibRMSAccThikness);
            this.groupBox12.Controls.Add(this.ultraLabel37);
            this.groupBox12.Controls.Add(this.ucpVibAccRMSColor);
            this.groupBox12.Controls.Add(this.ultraLabel38);
            this.groupBox12.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox12, "groupBox12");
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.TabStop = false;
            resources.ApplyResources(this.unMainVibAccRMSY, "unMainVibAccRMSY");
            this.unMainVibAccRMSY.MinValue = ((object)(0));
            this.unMainVibAccRMSY.Name = "unMainVibAccRMSY";
            this.unMainVibAccRMSY.PromptChar = ' ';
            this.ucMainVibAccRMSY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucMainVibAccRMSY, "ucMainVibAccRMSY");
            this.ucMainVibAccRMSY.Name = "ucMainVibAccRMSY";
            this.ucVibRMSAccLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucVibRMSAccLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem67.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem67, "valueListItem67");
            valueListItem67.ForceApplyResources = "";
            valueListItem68.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem68, "valueListItem68");
            valueListItem68.ForceApplyResources = "";
            valueListItem69.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem69, "valueListItem69");
            valueListItem69.ForceApplyResources = "";
            this.ucVibRMSAccLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem67,
            valueListItem68,
            valueListItem69});
            resources.ApplyResources(this.ucVibRMSAccLineStyle, "ucVibRMSAccLineStyle");
            this.ucVibRMSAccLineStyle.Name = "ucVibRMSAccLineStyle";
            this.ucVibAccRMSMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucVibAccRMSMinor, "ucVibAccRMSMinor");
            this.ucVibAccRMSMinor.Name = "ucVibAccRMSMinor";
            this.ucVibAccRMSMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucVibAccRMSMajor, "ucVibAccRMSMajor");
            this.ucVibAccRMSMajor.Name = "ucVibAccRMSMajor";
            appearance18.FontData.BoldAsString = resources.GetString("resource.BoldAsString12");
            this.ucShowVibAccRMS.Appearance = appearance18;
            this.ucShowVibAccRMS.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucShowVibAccRMS, "ucShowVibAccRMS");
            this.ucShowVibAccRMS.Name = "ucShowVibAccRMS";
            resources.ApplyResources(this.ultraLabel36, "ultraLabel36");
            this.ultraLabel36.Name = "ultraLabel36";
            resources.ApplyResources(this.nVibRMSAccThikness, "nVibRMSAccThikness");
            this.nVibRMSAccThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nVibRMSAccThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nVibRMSAccThikness.Name = "nVibRMSAccThikness";
            this.nVibRMSAccThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            resources.ApplyResources(this.ultraLabel37, "ultraLabel37");
            this.ultraLabel37.Name = "ultraLabel37";
            this.ucpVibAccRMSColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpVibAccRMSColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpVibAccRMSColor, "ucpVibAccRMSColor");
            this.ucpVibAccRMSColor.Name = "ucpVibAccRMSColor";
            resources.ApplyResources(this.ultraLabel38, "ultraLabel38");
            this.ultraLabel38.Name = "ultraLabel38";
            this.ultraPanelAll.ClientArea.Controls.Add(this.groupBox1);
            this.ultraPanelAll.ClientArea.Controls.Add(this.ucShowAlarm);
            this.ultraPanelAll.ClientArea.Controls.Add(this.ucShowEvents);
            resources.ApplyResources(this.ultraPanelAll, "ultraPanelAll");
            this.ultraPanelAll.Name = "ultraPanelAll";
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(250)))), ((int)(((byte)(247)))));
            this.groupBox1.Controls.Add(this.ucXLineStyle);
            this.groupBox1.Controls.Add(this.ucXMinorGrid);
            this.groupBox1.Controls.Add(this.ucXMajorGrid);
            this.groupBox1.Controls.Add(this.ultraLabel3);
            this.groupBox1.Controls.Add(this.nXThikness);
            this.groupBox1.Controls.Add(this.ultraLabel2);
            this.groupBox1.Controls.Add(this.ucpXLineColor);
            this.groupBox1.Controls.Add(this.ultraLabel1);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.ucXLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucXLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem16.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem16, "valueListItem16");
            valueListItem16.ForceApplyResources = "";
            valueListItem17.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem17, "valueListItem17");
            valueListItem17.ForceApplyResources = "";
            valueListItem18.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem18, "valueListItem18");
            valueListItem18.ForceApplyResources = "";
            this.ucXLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem16,
            valueListItem17,
            valueListItem18});
            resources.ApplyResources(this.ucXLineStyle, "ucXLineStyle");
            this.ucXLineStyle.Name = "ucXLineStyle";
            this.ucXMinorGrid.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucXMinorGrid, "ucXMinorGrid");
            this.ucXMinorGrid.Name = "ucXMinorGrid";
            this.ucXMajorGrid.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucXMajorGrid, "ucXMajorGrid");
            this.ucXMajorGrid.Name = "ucXMajorGrid";
            resources.ApplyResources(this.ultraLabel3, "ultraLabel3");
            this.ultraLabel3.Name = "ultraLabel3";
            resources.ApplyResources(this.nXThikness, "nXThikness");
            this.nXThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nXThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nXThikness.Name = "nXThikness";
            this.nXThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            resources.ApplyResources(this.ultraLabel2, "ultraLabel2");
            this.ultraLabel2.Name = "ultraLabel2";
            this.ucpXLineColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpXLineColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpXLineColor, "ucpXLineColor");
            this.ucpXLineColor.Name = "ucpXLineColor";
            resources.ApplyResources(this.ultraLabel1, "ultraLabel1");
            this.ultraLabel1.Name = "ultraLabel1";
            this.ucShowAlarm.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucShowAlarm, "ucShowAlarm");
            this.ucShowAlarm.Name = "ucShowAlarm";
            this.ucShowEvents.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucShowEvents, "ucShowEvents");
            this.ucShowEvents.Name = "ucShowEvents";
            this.ultraPanelHumidity.ClientArea.Controls.Add(this.groupBox14);
            this.ultraPanelHumidity.ClientArea.Controls.Add(this.groupBox13);
            resources.ApplyResources(this.ultraPanelHumidity, "ultraPanelHumidity");
            this.ultraPanelHumidity.Name = "ultraPanelHumidity";
            this.groupBox14.Controls.Add(this.unMainHumDryTempY);
            this.groupBox14.Controls.Add(this.ucMainHumDryTempY);
            this.groupBox14.Controls.Add(this.ucHumDryTempLineStyle);
            this.groupBox14.Controls.Add(this.ucHumDryTempMinor);
            this.groupBox14.Controls.Add(this.ucHumDryTempMajor);
            this.groupBox14.Controls.Add(this.ucShowHumDryTemp);
            this.groupBox14.Controls.Add(this.ultraLabel42);
            this.groupBox14.Controls.Add(this.nHumDryTempThikness);
            this.groupBox14.Controls.Add(this.ultraLabel43);
            this.groupBox14.Controls.Add(this.ucpHumDryTempColor);
            this.groupBox14.Controls.Add(this.ultraLabel44);
            this.groupBox14.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox14, "groupBox14");
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.TabStop = false;
            resources.ApplyResources(this.unMainHumDryTempY, "unMainHumDryTempY");
            this.unMainHumDryTempY.MinValue = ((object)(0));
            this.unMainHumDryTempY.Name = "unMainHumDryTempY";
            this.unMainHumDryTempY.PromptChar = ' ';
            this.ucMainHumDryTempY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucMainHumDryTempY, "ucMainHumDryTempY");
            this.ucMainHumDryTempY.Name = "ucMainHumDryTempY";
            this.ucHumDryTempLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucHumDryTempLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem79.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem79, "valueListItem79");
            valueListItem79.ForceApplyResources = "";
            valueListItem80.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem80, "valueListItem80");
            valueListItem80.ForceApplyResources = "";
            valueListItem81.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem81, "valueListItem81");
            valueListItem81.ForceApplyResources = "";
            this.ucHumDryTempLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem79,
            valueListItem80,
            valueListItem81});
            resources.ApplyResources(this.ucHumDryTempLineStyle, "ucHumDryTempLineStyle");
            this.ucHumDryTempLineStyle.Name = "ucHumDryTempLineStyle";
            this.ucHumDryTempMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucHumDryTempMinor, "ucHumDryTempMinor");
            this.ucHumDryTempMinor.Name = "ucHumDryTempMinor";
            this.ucHumDryTempMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucHumDryTempMajor, "ucHumDryTempMajor");
            this.ucHumDryTempMajor.Name = "ucHumDryTempMajor";
            appearance19.FontData.BoldAsString = resources.GetString("resource.BoldAsString13");
            this.ucShowHumDryTemp.Appearance = appearance19;
            this.ucShowHumDryTemp.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            resources.ApplyResources(this.ucShowHumDryTemp, "ucShowHumDryTemp");
            this.ucShowHumDryTemp.Name = "ucShowHumDryTemp";
            resources.ApplyResources(this.ultraLabel42, "ultraLabel42");
            this.ultraLabel42.Name = "ultraLabel42";
            resources.ApplyResources(this.nHumDryTempThikness, "nHumDryTempThikness");
            this.nHumDryTempThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nHumDryTempThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nHumDryTempThikness.Name = "nHumDryTempThikness";
            this.nHumDryTempThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            resources.ApplyResources(this.ultraLabel43, "ultraLabel43");
            this.ultraLabel43.Name = "ultraLabel43";
            this.ucpHumDryTempColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpHumDryTempColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpHumDryTempColor, "ucpHumDryTempColor");
            this.ucpHumDryTempColor.Name = "ucpHumDryTempColor";
            resources.ApplyResources(this.ultraLabel44, "ultraLabel44");
            this.ultraLabel44.Name = "ultraLabel44";
            this.groupBox13.Controls.Add(this.unMainHumRelHumY);
            this.groupBox13.Controls.Add(this.ucMainHumRelHumY);
            this.groupBox13.Controls.Add(this.ucHumRelHumLineStyle);
            this.groupBox13.Controls.Add(this.ucHumRelHumMinor);
            this.groupBox13.Controls.Add(this.ucHumRelHumMajor);
            this.groupBox13.Controls.Add(this.ucShowHumRelHum);
            this.groupBox13.Controls.Add(this.ultraLabel39);
            this.groupBox13.Controls.Add(this.nHumRelHumThikness);
            this.groupBox13.Controls.Add(this.ultraLabel40);
            this.groupBox13.Controls.Add(this.ucpHumRelHumColor);
            this.groupBox13.Controls.Add(this.ultraLabel41);
            this.groupBox13.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox13, "groupBox13");
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.TabStop = false;
            resources.ApplyResources(this.unMainHumRelHumY, "unMainHumRelHumY");
            this.unMainHumRelHumY.MinValue = ((object)(0));
            this.unMainHumRelHumY.Name = "unMainHumRelHumY";
        }
    }
}
