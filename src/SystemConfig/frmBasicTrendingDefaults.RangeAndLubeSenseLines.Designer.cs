using System;
using System.Data;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win;

namespace UltraWave_Suite.SystemConfig
{
    public partial class frmBasicTrendingDefaults : System.Windows.Forms.Form
    {

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponentPart2()
        {
            Infragistics.Win.Appearance _Appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand UltraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Events", -1);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBasicTrendingDefaults));
            Infragistics.Win.UltraWinGrid.UltraGridColumn UltraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EventID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn UltraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NodeID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn UltraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EventDateTime");
            Infragistics.Win.UltraWinGrid.UltraGridColumn UltraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EventDescription");
            Infragistics.Win.Appearance _Appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _Appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _Appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _Appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _Appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _Appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _Appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _Appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _Appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _Appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _Appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem ValueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance _Appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem ValueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance _Appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem ValueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem9 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance _Appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem ValueListItem10 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem11 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem ValueListItem12 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance _Appearance24 = new Infragistics.Win.Appearance();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverLubeSenseMaxRMSColor)).BeginInit();
            this.groupBox34.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverLubeSenseCFY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseCFY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseCrestLineStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseCrestMinor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseCrestMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverLubeSenseCrest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverLubeSenseCrestThikness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverLubeSenseCrestColor)).BeginInit();
            this.groupBox35.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverLubeSensePeakY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSensePeakY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSensePeakLineStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSensePeakMinor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSensePeakMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverLubeSensePeak)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverLubeSensePeakThikness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverLubeSensePeakColor)).BeginInit();
            this.groupBox37.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverLubeSenseGreaseQtyY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseGreaseQtyY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseGreaseQtyLineStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseGreaseQtyMinor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseGreaseQtyMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverLubeSenseGreaseQty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverLubeSenseGreaseQtyThikness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverLubeSenseGreaseQtyColor)).BeginInit();
            this.groupBox36.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverLubeSenseRMSY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseRMSY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseRMSLineStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseRMSMinor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverLubeSenseRMSMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverLubeSenseRMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverLubeSenseRMSThikness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverLubeSenseRMSColor)).BeginInit();
            this.ultraPanelOverlayUS.ClientArea.SuspendLayout();
            this.ultraPanelOverlayUS.SuspendLayout();
            this.groupBox18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverUSMaxRMSY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSMaxRMSY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSMaxRMSLineStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSMaxRMSMinor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSMaxRMSMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverUSMaxRMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverUSMaxRMSThikness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverUSMaxRMSColor)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverUSCFY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSCFY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSCrestLineStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSCrestMinor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSCrestMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverUSCrest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverUSCrestThikness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverUSCrestColor)).BeginInit();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverUSPeakY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSPeakY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSPeakLineStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSPeakMinor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSPeakMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverUSPeak)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverUSPeakThikness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverUSPeakColor)).BeginInit();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverUSRMSY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSRMSY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverlayUSRMSLineStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSRMSMinor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverUSRMSMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverUSRMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverUSRMSThikness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverUSRMSColor)).BeginInit();
            this.ultraPanelOverAccelero.ClientArea.SuspendLayout();
            this.ultraPanelOverAccelero.SuspendLayout();
            this.groupBox19.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverVibAccPeakY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccPeakY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccPeakLineStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccPeakMinor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccPeakMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverVibAccPeak)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverVibAccPeakThikness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverVibAccPeakColor)).BeginInit();
            this.groupBox20.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverVibAccCrestY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccCrestY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccCFLineStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccCrestMinor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccCrestMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverVibAccCrest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverVibAccCFThikness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverVibAccCrestColor)).BeginInit();
            this.groupBox21.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverVibVeloRMSY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibVeloRMSY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibVeloRMSLineStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibVeloRMSMinor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibVeloRMSMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverVibVeloRMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverVibVeloRMSThikness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverVibVeloRMSColor)).BeginInit();
            this.groupBox22.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverVibAccRMSY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccRMSY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibRMSAccLineStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccRMSMinor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverVibAccRMSMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverVibAccRMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverVibRMSAccThikness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverVibAccRMSColor)).BeginInit();
            this.ultraPanelOverMFL.ClientArea.SuspendLayout();
            this.ultraPanelOverMFL.SuspendLayout();
            this.groupBox23.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverMFLY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverMFLY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverMFLLineStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverMFLMinor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverMFLMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverMFL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverMFLThikness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverMFLColor)).BeginInit();
            this.ultraPanelOverRPM.ClientArea.SuspendLayout();
            this.ultraPanelOverRPM.SuspendLayout();
            this.groupBox24.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverRPMY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverRPMY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverRPMLineStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverRPMMinor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverRPMMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverRPM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverRPMThikness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverRPMColor)).BeginInit();
            this.ultraPanelOverTemperature.ClientArea.SuspendLayout();
            this.ultraPanelOverTemperature.SuspendLayout();
            this.groupBox25.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverTempValueY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverTempValueY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverTempLineStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverTempValueMinor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverTempValueMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverTempValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverTempThikness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverTempValueColor)).BeginInit();
            this.ultraPanelOverHumidity.ClientArea.SuspendLayout();
            this.ultraPanelOverHumidity.SuspendLayout();
            this.groupBox26.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverHumDryTempY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverHumDryTempY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverHumDryTempLineStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverHumDryTempMinor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverHumDryTempMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverHumDryTemp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverHumDryTempThikness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverHumDryTempColor)).BeginInit();
            this.groupBox27.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unOverHumRelHumY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverHumRelHumY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverHumRelHumLineStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverHumRelHumMinor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucOverHumrelHumMajor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucShowOverHumRelHum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nOverHumRelHumThikness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucpOverHumRelHumColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.utabGraphOptions)).BeginInit();
            this.utabGraphOptions.SuspendLayout();
            this.ultraPanel2.ClientArea.SuspendLayout();
            this.ultraPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.ultraGroupBox2);
            this.ultraTabPageControl1.Controls.Add(this.ultraGroupBox1);
            resources.ApplyResources(this.ultraTabPageControl1, "ultraTabPageControl1");
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Controls.Add(this.ucEvents);
            this.ultraGroupBox2.Controls.Add(this.dtpMesTo);
            this.ultraGroupBox2.Controls.Add(this.dtpMesFrom);
            this.ultraGroupBox2.Controls.Add(this.txtMostResNumber);
            this.ultraGroupBox2.Controls.Add(this.label1);
            this.ultraGroupBox2.Controls.Add(this.optMesEvent);
            this.ultraGroupBox2.Controls.Add(this.optAllMes);
            this.ultraGroupBox2.Controls.Add(this.label24);
            this.ultraGroupBox2.Controls.Add(this.label23);
            this.ultraGroupBox2.Controls.Add(this.label22);
            this.ultraGroupBox2.Controls.Add(this.optDateRange);
            this.ultraGroupBox2.Controls.Add(this.optMostRecent);
            resources.ApplyResources(this.ultraGroupBox2, "ultraGroupBox2");
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            // 
            // ucEvents
            // 
            _Appearance45.BackColor = System.Drawing.SystemColors.Window;
            _Appearance45.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ucEvents.DisplayLayout.Appearance = _Appearance45;
            UltraGridColumn1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            UltraGridColumn1.Header.VisiblePosition = 0;
            UltraGridColumn1.Hidden = true;
            UltraGridColumn2.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            UltraGridColumn2.Header.VisiblePosition = 1;
            UltraGridColumn2.Hidden = true;
            UltraGridColumn3.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            UltraGridColumn3.Header.Caption = resources.GetString("resource.Caption");
            UltraGridColumn3.Header.VisiblePosition = 2;
            UltraGridColumn4.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            UltraGridColumn4.Header.Caption = resources.GetString("resource.Caption1");
            UltraGridColumn4.Header.VisiblePosition = 3;
            UltraGridColumn4.Width = 190;
            UltraGridBand1.Columns.AddRange(new object[] {
            UltraGridColumn1,
            UltraGridColumn2,
            UltraGridColumn3,
            UltraGridColumn4});
            this.ucEvents.DisplayLayout.BandsSerializer.Add(UltraGridBand1);
            this.ucEvents.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ucEvents.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            _Appearance10.BackColor = System.Drawing.SystemColors.ActiveBorder;
            _Appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            _Appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            _Appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.ucEvents.DisplayLayout.GroupByBox.Appearance = _Appearance10;
            _Appearance11.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ucEvents.DisplayLayout.GroupByBox.BandLabelAppearance = _Appearance11;
            this.ucEvents.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            _Appearance12.BackColor = System.Drawing.SystemColors.ControlLightLight;
            _Appearance12.BackColor2 = System.Drawing.SystemColors.Control;
            _Appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            _Appearance12.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ucEvents.DisplayLayout.GroupByBox.PromptAppearance = _Appearance12;
            this.ucEvents.DisplayLayout.MaxColScrollRegions = 1;
            this.ucEvents.DisplayLayout.MaxRowScrollRegions = 1;
            _Appearance13.BackColor = System.Drawing.SystemColors.Window;
            _Appearance13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ucEvents.DisplayLayout.Override.ActiveCellAppearance = _Appearance13;
            _Appearance14.BackColor = System.Drawing.SystemColors.Highlight;
            _Appearance14.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ucEvents.DisplayLayout.Override.ActiveRowAppearance = _Appearance14;
            this.ucEvents.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ucEvents.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            _Appearance15.BackColor = System.Drawing.SystemColors.Window;
            this.ucEvents.DisplayLayout.Override.CardAreaAppearance = _Appearance15;
            _Appearance16.BorderColor = System.Drawing.Color.Silver;
            _Appearance16.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ucEvents.DisplayLayout.Override.CellAppearance = _Appearance16;
            this.ucEvents.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ucEvents.DisplayLayout.Override.CellPadding = 0;
            _Appearance17.BackColor = System.Drawing.SystemColors.Control;
            _Appearance17.BackColor2 = System.Drawing.SystemColors.ControlDark;
            _Appearance17.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            _Appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            _Appearance17.BorderColor = System.Drawing.SystemColors.Window;
            this.ucEvents.DisplayLayout.Override.GroupByRowAppearance = _Appearance17;
            resources.ApplyResources(_Appearance18, "appearance10");
            this.ucEvents.DisplayLayout.Override.HeaderAppearance = _Appearance18;
            this.ucEvents.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ucEvents.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            _Appearance19.BackColor = System.Drawing.SystemColors.Window;
            _Appearance19.BorderColor = System.Drawing.Color.Silver;
            this.ucEvents.DisplayLayout.Override.RowAppearance = _Appearance19;
            this.ucEvents.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            _Appearance20.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ucEvents.DisplayLayout.Override.TemplateAddRowAppearance = _Appearance20;
            this.ucEvents.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ucEvents.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ucEvents.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ucEvents.DisplayMember = "EventDescription";
            this.ucEvents.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            this.ucEvents.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            resources.ApplyResources(this.ucEvents, "ucEvents");
            this.ucEvents.Name = "ucEvents";
            this.ucEvents.ValueMember = "EventID";
            // 
            // dtpMesTo
            // 
            this.dtpMesTo.DateTime = new System.DateTime(2012, 3, 13, 0, 0, 0, 0);
            resources.ApplyResources(this.dtpMesTo, "dtpMesTo");
            this.dtpMesTo.Name = "dtpMesTo";
            this.dtpMesTo.Value = new System.DateTime(2012, 3, 13, 0, 0, 0, 0);
            // 
            // dtpMesFrom
            // 
            this.dtpMesFrom.DateTime = new System.DateTime(2012, 3, 13, 0, 0, 0, 0);
            resources.ApplyResources(this.dtpMesFrom, "dtpMesFrom");
            this.dtpMesFrom.Name = "dtpMesFrom";
            this.dtpMesFrom.Value = new System.DateTime(2012, 3, 13, 0, 0, 0, 0);
            this.dtpMesFrom.ValueChanged += new System.EventHandler(this.dtpMesFrom_ValueChanged);
            // 
            // txtMostResNumber
            // 
            resources.ApplyResources(this.txtMostResNumber, "txtMostResNumber");
            this.txtMostResNumber.MinValue = 0;
            this.txtMostResNumber.Name = "txtMostResNumber";
            this.txtMostResNumber.PromptChar = ' ';
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // optMesEvent
            // 
            resources.ApplyResources(this.optMesEvent, "optMesEvent");
            this.optMesEvent.Name = "optMesEvent";
            this.optMesEvent.UseVisualStyleBackColor = true;
            // 
            // optAllMes
            // 
            resources.ApplyResources(this.optAllMes, "optAllMes");
            this.optAllMes.Name = "optAllMes";
            this.optAllMes.UseVisualStyleBackColor = true;
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // optDateRange
            // 
            resources.ApplyResources(this.optDateRange, "optDateRange");
            this.optDateRange.Name = "optDateRange";
            this.optDateRange.UseVisualStyleBackColor = true;
            // 
            // optMostRecent
            // 
            resources.ApplyResources(this.optMostRecent, "optMostRecent");
            this.optMostRecent.Name = "optMostRecent";
            this.optMostRecent.UseVisualStyleBackColor = true;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.uchkShowTime);
            this.ultraGroupBox1.Controls.Add(this.uchkShowDate);
            this.ultraGroupBox1.Controls.Add(this.ucpEventColor);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel23);
            this.ultraGroupBox1.Controls.Add(this.uchkShowCursors);
            this.ultraGroupBox1.Controls.Add(this.ulBackColor);
            this.ultraGroupBox1.Controls.Add(this.ucpBackColor);
            resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            // 
            // uchkShowTime
            // 
            this.uchkShowTime.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.uchkShowTime, "uchkShowTime");
            this.uchkShowTime.Name = "uchkShowTime";
            // 
            // uchkShowDate
            // 
            this.uchkShowDate.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.uchkShowDate, "uchkShowDate");
            this.uchkShowDate.Name = "uchkShowDate";
            // 
            // ucpEventColor
            // 
            this.ucpEventColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpEventColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            resources.ApplyResources(this.ucpEventColor, "ucpEventColor");
            this.ucpEventColor.Name = "ucpEventColor";
            // 
            // ultraLabel23
            // 
            resources.ApplyResources(this.ultraLabel23, "ultraLabel23");
            this.ultraLabel23.Name = "ultraLabel23";
            // 
            // uchkShowCursors
            // 
            this.uchkShowCursors.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            this.uchkShowCursors.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            resources.ApplyResources(this.uchkShowCursors, "uchkShowCursors");
            this.uchkShowCursors.Name = "uchkShowCursors";
            // 
            // ulBackColor
            // 
            resources.ApplyResources(this.ulBackColor, "ulBackColor");
            this.ulBackColor.Name = "ulBackColor";
            // 
            // ucpBackColor
            // 
            this.ucpBackColor.DefaultColor = System.Drawing.Color.White;
            this.ucpBackColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            resources.ApplyResources(this.ucpBackColor, "ucpBackColor");
            this.ucpBackColor.Name = "ucpBackColor";
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.ultraPanel1);
            this.ultraTabPageControl2.Controls.Add(this.ultraPanelLubeSense);
            this.ultraTabPageControl2.Controls.Add(this.ultraPanelUS);
            this.ultraTabPageControl2.Controls.Add(this.ultraPanelAccelero);
            this.ultraTabPageControl2.Controls.Add(this.ultraPanelAll);
            this.ultraTabPageControl2.Controls.Add(this.ultraPanelHumidity);
            this.ultraTabPageControl2.Controls.Add(this.ultraPanelTemperature);
            this.ultraTabPageControl2.Controls.Add(this.ultraPanelRPM);
            this.ultraTabPageControl2.Controls.Add(this.ultraPanelMFL);
            resources.ApplyResources(this.ultraTabPageControl2, "ultraTabPageControl2");
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            // 
            // ultraPanel1
            // 
            // 
            // ultraPanel1.ClientArea
            // 
            this.ultraPanel1.ClientArea.Controls.Add(this.uceSensorGroup);
            this.ultraPanel1.ClientArea.Controls.Add(this.ultraLabel54);
            resources.ApplyResources(this.ultraPanel1, "ultraPanel1");
            this.ultraPanel1.Name = "ultraPanel1";
            // 
            // uceSensorGroup
            // 
            this.uceSensorGroup.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            resources.ApplyResources(this.uceSensorGroup, "uceSensorGroup");
            this.uceSensorGroup.Name = "uceSensorGroup";
            this.uceSensorGroup.SelectionChanged += new System.EventHandler(this.uceSensorGroup_SelectionChanged);
            // 
            // ultraLabel54
            // 
            resources.ApplyResources(this.ultraLabel54, "ultraLabel54");
            this.ultraLabel54.Name = "ultraLabel54";
            // 
            // ultraPanelLubeSense
            // 
            // 
            // ultraPanelLubeSense.ClientArea
            // 
            this.ultraPanelLubeSense.ClientArea.Controls.Add(this.groupBox28);
            this.ultraPanelLubeSense.ClientArea.Controls.Add(this.groupBox29);
            this.ultraPanelLubeSense.ClientArea.Controls.Add(this.groupBox30);
            this.ultraPanelLubeSense.ClientArea.Controls.Add(this.groupBox31);
            this.ultraPanelLubeSense.ClientArea.Controls.Add(this.groupBox32);
            resources.ApplyResources(this.ultraPanelLubeSense, "ultraPanelLubeSense");
            this.ultraPanelLubeSense.Name = "ultraPanelLubeSense";
            // 
            // groupBox28
            // 
            this.groupBox28.Controls.Add(this.unMainLubeSensePeakY);
            this.groupBox28.Controls.Add(this.ucMainLubeSensePeakY);
            this.groupBox28.Controls.Add(this.ucLubeSensePeakLineStyle);
            this.groupBox28.Controls.Add(this.ucLubeSensePeakMinor);
            this.groupBox28.Controls.Add(this.ucLubeSensePeakMajor);
            this.groupBox28.Controls.Add(this.ucShowLubeSensePeak);
            this.groupBox28.Controls.Add(this.ultraLabel86);
            this.groupBox28.Controls.Add(this.nLubeSensePeakThikness);
            this.groupBox28.Controls.Add(this.ultraLabel87);
            this.groupBox28.Controls.Add(this.ucpLubeSensePeakColor);
            this.groupBox28.Controls.Add(this.ultraLabel88);
            this.groupBox28.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox28, "groupBox28");
            this.groupBox28.Name = "groupBox28";
            this.groupBox28.TabStop = false;
            // 
            // unMainLubeSensePeakY
            // 
            resources.ApplyResources(this.unMainLubeSensePeakY, "unMainLubeSensePeakY");
            this.unMainLubeSensePeakY.MinValue = 0;
            this.unMainLubeSensePeakY.Name = "unMainLubeSensePeakY";
            this.unMainLubeSensePeakY.PromptChar = ' ';
            // 
            // ucMainLubeSensePeakY
            // 
            this.ucMainLubeSensePeakY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.ucMainLubeSensePeakY, "ucMainLubeSensePeakY");
            this.ucMainLubeSensePeakY.Name = "ucMainLubeSensePeakY";
            // 
            // ucLubeSensePeakLineStyle
            // 
            this.ucLubeSensePeakLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            this.ucLubeSensePeakLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            ValueListItem1.DataValue = "ValueListItem0";
            resources.ApplyResources(ValueListItem1, "valueListItem28");
            ValueListItem1.ForceApplyResources = "";
            ValueListItem2.DataValue = "ValueListItem1";
            resources.ApplyResources(ValueListItem2, "valueListItem29");
            ValueListItem2.ForceApplyResources = "";
            ValueListItem3.DataValue = "ValueListItem2";
            resources.ApplyResources(ValueListItem3, "valueListItem30");
            ValueListItem3.ForceApplyResources = "";
            this.ucLubeSensePeakLineStyle.Items.Add(ValueListItem1);
            this.ucLubeSensePeakLineStyle.Items.Add(ValueListItem2);
            this.ucLubeSensePeakLineStyle.Items.Add(ValueListItem3);
            resources.ApplyResources(this.ucLubeSensePeakLineStyle, "ucLubeSensePeakLineStyle");
            this.ucLubeSensePeakLineStyle.Name = "ucLubeSensePeakLineStyle";
            // 
            // ucLubeSensePeakMinor
            // 
            this.ucLubeSensePeakMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.ucLubeSensePeakMinor, "ucLubeSensePeakMinor");
            this.ucLubeSensePeakMinor.Name = "ucLubeSensePeakMinor";
            // 
            // ucLubeSensePeakMajor
            // 
            this.ucLubeSensePeakMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.ucLubeSensePeakMajor, "ucLubeSensePeakMajor");
            this.ucLubeSensePeakMajor.Name = "ucLubeSensePeakMajor";
            // 
            // ucShowLubeSensePeak
            // 
            _Appearance21.FontData.BoldAsString = resources.GetString("resource.BoldAsString");
            this.ucShowLubeSensePeak.Appearance = _Appearance21;
            this.ucShowLubeSensePeak.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.ucShowLubeSensePeak, "ucShowLubeSensePeak");
            this.ucShowLubeSensePeak.Name = "ucShowLubeSensePeak";
            // 
            // ultraLabel86
            // 
            resources.ApplyResources(this.ultraLabel86, "ultraLabel86");
            this.ultraLabel86.Name = "ultraLabel86";
            // 
            // nLubeSensePeakThikness
            // 
            resources.ApplyResources(this.nLubeSensePeakThikness, "nLubeSensePeakThikness");
            this.nLubeSensePeakThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nLubeSensePeakThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nLubeSensePeakThikness.Name = "nLubeSensePeakThikness";
            this.nLubeSensePeakThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ultraLabel87
            // 
            resources.ApplyResources(this.ultraLabel87, "ultraLabel87");
            this.ultraLabel87.Name = "ultraLabel87";
            // 
            // ucpLubeSensePeakColor
            // 
            this.ucpLubeSensePeakColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpLubeSensePeakColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            resources.ApplyResources(this.ucpLubeSensePeakColor, "ucpLubeSensePeakColor");
            this.ucpLubeSensePeakColor.Name = "ucpLubeSensePeakColor";
            // 
            // ultraLabel88
            // 
            resources.ApplyResources(this.ultraLabel88, "ultraLabel88");
            this.ultraLabel88.Name = "ultraLabel88";
            // 
            // groupBox29
            // 
            this.groupBox29.Controls.Add(this.unMainLubeSenseCrestY);
            this.groupBox29.Controls.Add(this.ucMainLubeSenseCrestY);
            this.groupBox29.Controls.Add(this.ucLubeSenseCrestLineStyle);
            this.groupBox29.Controls.Add(this.ucLubeSenseCrestMinor);
            this.groupBox29.Controls.Add(this.ucLubeSenseCrestMajor);
            this.groupBox29.Controls.Add(this.ucShowLubeSenseCrest);
            this.groupBox29.Controls.Add(this.ultraLabel89);
            this.groupBox29.Controls.Add(this.nLubeSenseCrestThikness);
            this.groupBox29.Controls.Add(this.ultraLabel90);
            this.groupBox29.Controls.Add(this.ucpLubeSenseCrestColor);
            this.groupBox29.Controls.Add(this.ultraLabel91);
            this.groupBox29.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox29, "groupBox29");
            this.groupBox29.Name = "groupBox29";
            this.groupBox29.TabStop = false;
            // 
            // unMainLubeSenseCrestY
            // 
            resources.ApplyResources(this.unMainLubeSenseCrestY, "unMainLubeSenseCrestY");
            this.unMainLubeSenseCrestY.MinValue = 0;
            this.unMainLubeSenseCrestY.Name = "unMainLubeSenseCrestY";
            this.unMainLubeSenseCrestY.PromptChar = ' ';
            // 
            // ucMainLubeSenseCrestY
            // 
            this.ucMainLubeSenseCrestY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.ucMainLubeSenseCrestY, "ucMainLubeSenseCrestY");
            this.ucMainLubeSenseCrestY.Name = "ucMainLubeSenseCrestY";
            // 
            // ucLubeSenseCrestLineStyle
            // 
            this.ucLubeSenseCrestLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            this.ucLubeSenseCrestLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            ValueListItem4.DataValue = "ValueListItem0";
            resources.ApplyResources(ValueListItem4, "valueListItem31");
            ValueListItem4.ForceApplyResources = "";
            ValueListItem5.DataValue = "ValueListItem1";
            resources.ApplyResources(ValueListItem5, "valueListItem32");
            ValueListItem5.ForceApplyResources = "";
            ValueListItem6.DataValue = "ValueListItem2";
            resources.ApplyResources(ValueListItem6, "valueListItem33");
            ValueListItem6.ForceApplyResources = "";
            this.ucLubeSenseCrestLineStyle.Items.Add(ValueListItem4);
            this.ucLubeSenseCrestLineStyle.Items.Add(ValueListItem5);
            this.ucLubeSenseCrestLineStyle.Items.Add(ValueListItem6);
            resources.ApplyResources(this.ucLubeSenseCrestLineStyle, "ucLubeSenseCrestLineStyle");
            this.ucLubeSenseCrestLineStyle.Name = "ucLubeSenseCrestLineStyle";
            // 
            // ucLubeSenseCrestMinor
            // 
            this.ucLubeSenseCrestMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.ucLubeSenseCrestMinor, "ucLubeSenseCrestMinor");
            this.ucLubeSenseCrestMinor.Name = "ucLubeSenseCrestMinor";
            // 
            // ucLubeSenseCrestMajor
            // 
            this.ucLubeSenseCrestMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.ucLubeSenseCrestMajor, "ucLubeSenseCrestMajor");
            this.ucLubeSenseCrestMajor.Name = "ucLubeSenseCrestMajor";
            // 
            // ucShowLubeSenseCrest
            // 
            _Appearance22.FontData.BoldAsString = resources.GetString("resource.BoldAsString1");
            this.ucShowLubeSenseCrest.Appearance = _Appearance22;
            this.ucShowLubeSenseCrest.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.ucShowLubeSenseCrest, "ucShowLubeSenseCrest");
            this.ucShowLubeSenseCrest.Name = "ucShowLubeSenseCrest";
            // 
            // ultraLabel89
            // 
            resources.ApplyResources(this.ultraLabel89, "ultraLabel89");
            this.ultraLabel89.Name = "ultraLabel89";
            // 
            // nLubeSenseCrestThikness
            // 
            resources.ApplyResources(this.nLubeSenseCrestThikness, "nLubeSenseCrestThikness");
            this.nLubeSenseCrestThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nLubeSenseCrestThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nLubeSenseCrestThikness.Name = "nLubeSenseCrestThikness";
            this.nLubeSenseCrestThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ultraLabel90
            // 
            resources.ApplyResources(this.ultraLabel90, "ultraLabel90");
            this.ultraLabel90.Name = "ultraLabel90";
            // 
            // ucpLubeSenseCrestColor
            // 
            this.ucpLubeSenseCrestColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpLubeSenseCrestColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            resources.ApplyResources(this.ucpLubeSenseCrestColor, "ucpLubeSenseCrestColor");
            this.ucpLubeSenseCrestColor.Name = "ucpLubeSenseCrestColor";
            // 
            // ultraLabel91
            // 
            resources.ApplyResources(this.ultraLabel91, "ultraLabel91");
            this.ultraLabel91.Name = "ultraLabel91";
            // 
            // groupBox30
            // 
            this.groupBox30.Controls.Add(this.unMainLubeSenseMaxRMSY);
            this.groupBox30.Controls.Add(this.ucMainLubeSenseMaxRMSY);
            this.groupBox30.Controls.Add(this.ucLubeSenseMaxRMSLineStyle);
            this.groupBox30.Controls.Add(this.ucLubeSenseMaxRMSMinor);
            this.groupBox30.Controls.Add(this.ucLubeSenseMaxRMSMajor);
            this.groupBox30.Controls.Add(this.ucShowLubeSenseMaxRMS);
            this.groupBox30.Controls.Add(this.ultraLabel92);
            this.groupBox30.Controls.Add(this.nLubeSenseMaxRMSThikness);
            this.groupBox30.Controls.Add(this.ultraLabel93);
            this.groupBox30.Controls.Add(this.ucpLubeSenseMaxRMSColor);
            this.groupBox30.Controls.Add(this.ultraLabel94);
            this.groupBox30.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox30, "groupBox30");
            this.groupBox30.Name = "groupBox30";
            this.groupBox30.TabStop = false;
            // 
            // unMainLubeSenseMaxRMSY
            // 
            resources.ApplyResources(this.unMainLubeSenseMaxRMSY, "unMainLubeSenseMaxRMSY");
            this.unMainLubeSenseMaxRMSY.MinValue = 0;
            this.unMainLubeSenseMaxRMSY.Name = "unMainLubeSenseMaxRMSY";
            this.unMainLubeSenseMaxRMSY.PromptChar = ' ';
            // 
            // ucMainLubeSenseMaxRMSY
            // 
            this.ucMainLubeSenseMaxRMSY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.ucMainLubeSenseMaxRMSY, "ucMainLubeSenseMaxRMSY");
            this.ucMainLubeSenseMaxRMSY.Name = "ucMainLubeSenseMaxRMSY";
            // 
            // ucLubeSenseMaxRMSLineStyle
            // 
            this.ucLubeSenseMaxRMSLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            this.ucLubeSenseMaxRMSLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            ValueListItem7.DataValue = "ValueListItem0";
            resources.ApplyResources(ValueListItem7, "valueListItem34");
            ValueListItem7.ForceApplyResources = "";
            ValueListItem8.DataValue = "ValueListItem1";
            resources.ApplyResources(ValueListItem8, "valueListItem35");
            ValueListItem8.ForceApplyResources = "";
            ValueListItem9.DataValue = "ValueListItem2";
            resources.ApplyResources(ValueListItem9, "valueListItem36");
            ValueListItem9.ForceApplyResources = "";
            this.ucLubeSenseMaxRMSLineStyle.Items.Add(ValueListItem7);
            this.ucLubeSenseMaxRMSLineStyle.Items.Add(ValueListItem8);
            this.ucLubeSenseMaxRMSLineStyle.Items.Add(ValueListItem9);
            resources.ApplyResources(this.ucLubeSenseMaxRMSLineStyle, "ucLubeSenseMaxRMSLineStyle");
            this.ucLubeSenseMaxRMSLineStyle.Name = "ucLubeSenseMaxRMSLineStyle";
            // 
            // ucLubeSenseMaxRMSMinor
            // 
            this.ucLubeSenseMaxRMSMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.ucLubeSenseMaxRMSMinor, "ucLubeSenseMaxRMSMinor");
            this.ucLubeSenseMaxRMSMinor.Name = "ucLubeSenseMaxRMSMinor";
            // 
            // ucLubeSenseMaxRMSMajor
            // 
            this.ucLubeSenseMaxRMSMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.ucLubeSenseMaxRMSMajor, "ucLubeSenseMaxRMSMajor");
            this.ucLubeSenseMaxRMSMajor.Name = "ucLubeSenseMaxRMSMajor";
            // 
            // ucShowLubeSenseMaxRMS
            // 
            _Appearance23.FontData.BoldAsString = resources.GetString("resource.BoldAsString2");
            this.ucShowLubeSenseMaxRMS.Appearance = _Appearance23;
            this.ucShowLubeSenseMaxRMS.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.ucShowLubeSenseMaxRMS, "ucShowLubeSenseMaxRMS");
            this.ucShowLubeSenseMaxRMS.Name = "ucShowLubeSenseMaxRMS";
            // 
            // ultraLabel92
            // 
            resources.ApplyResources(this.ultraLabel92, "ultraLabel92");
            this.ultraLabel92.Name = "ultraLabel92";
            // 
            // nLubeSenseMaxRMSThikness
            // 
            resources.ApplyResources(this.nLubeSenseMaxRMSThikness, "nLubeSenseMaxRMSThikness");
            this.nLubeSenseMaxRMSThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nLubeSenseMaxRMSThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nLubeSenseMaxRMSThikness.Name = "nLubeSenseMaxRMSThikness";
            this.nLubeSenseMaxRMSThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ultraLabel93
            // 
            resources.ApplyResources(this.ultraLabel93, "ultraLabel93");
            this.ultraLabel93.Name = "ultraLabel93";
            // 
            // ucpLubeSenseMaxRMSColor
            // 
            this.ucpLubeSenseMaxRMSColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpLubeSenseMaxRMSColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            resources.ApplyResources(this.ucpLubeSenseMaxRMSColor, "ucpLubeSenseMaxRMSColor");
            this.ucpLubeSenseMaxRMSColor.Name = "ucpLubeSenseMaxRMSColor";
            // 
            // ultraLabel94
            // 
            resources.ApplyResources(this.ultraLabel94, "ultraLabel94");
            this.ultraLabel94.Name = "ultraLabel94";
            // 
            // groupBox31
            // 
            this.groupBox31.Controls.Add(this.unMainLubeSenseRMSY);
            this.groupBox31.Controls.Add(this.ucMainLubeSenseRMSY);
            this.groupBox31.Controls.Add(this.ucLubeSenseRMSLineStyle);
            this.groupBox31.Controls.Add(this.ucLubeSenseRMSMinor);
            this.groupBox31.Controls.Add(this.ucLubeSenseRMSMajor);
            this.groupBox31.Controls.Add(this.ucShowLubeSenseRMS);
            this.groupBox31.Controls.Add(this.ultraLabel95);
            this.groupBox31.Controls.Add(this.nLubeSenseRMSThikness);
            this.groupBox31.Controls.Add(this.ultraLabel96);
            this.groupBox31.Controls.Add(this.ucpLubeSenseRMSColor);
            this.groupBox31.Controls.Add(this.ultraLabel97);
            this.groupBox31.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox31, "groupBox31");
            this.groupBox31.Name = "groupBox31";
            this.groupBox31.TabStop = false;
            // 
            // unMainLubeSenseRMSY
            // 
            resources.ApplyResources(this.unMainLubeSenseRMSY, "unMainLubeSenseRMSY");
            this.unMainLubeSenseRMSY.MinValue = 0;
            this.unMainLubeSenseRMSY.Name = "unMainLubeSenseRMSY";
            this.unMainLubeSenseRMSY.PromptChar = ' ';
            // 
            // ucMainLubeSenseRMSY
            // 
            this.ucMainLubeSenseRMSY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.ucMainLubeSenseRMSY, "ucMainLubeSenseRMSY");
            this.ucMainLubeSenseRMSY.Name = "ucMainLubeSenseRMSY";
            // 
            // ucLubeSenseRMSLineStyle
            // 
            this.ucLubeSenseRMSLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            this.ucLubeSenseRMSLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            ValueListItem10.DataValue = "ValueListItem0";
            resources.ApplyResources(ValueListItem10, "valueListItem97");
            ValueListItem10.ForceApplyResources = "";
            ValueListItem11.DataValue = "ValueListItem1";
            resources.ApplyResources(ValueListItem11, "valueListItem98");
            ValueListItem11.ForceApplyResources = "";
            ValueListItem12.DataValue = "ValueListItem2";
            resources.ApplyResources(ValueListItem12, "valueListItem99");
            ValueListItem12.ForceApplyResources = "";
            this.ucLubeSenseRMSLineStyle.Items.Add(ValueListItem10);
            this.ucLubeSenseRMSLineStyle.Items.Add(ValueListItem11);
            this.ucLubeSenseRMSLineStyle.Items.Add(ValueListItem12);
            resources.ApplyResources(this.ucLubeSenseRMSLineStyle, "ucLubeSenseRMSLineStyle");
            this.ucLubeSenseRMSLineStyle.Name = "ucLubeSenseRMSLineStyle";
            // 
            // ucLubeSenseRMSMinor
            // 
            this.ucLubeSenseRMSMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.ucLubeSenseRMSMinor, "ucLubeSenseRMSMinor");
            this.ucLubeSenseRMSMinor.Name = "ucLubeSenseRMSMinor";
            // 
            // ucLubeSenseRMSMajor
            // 
            this.ucLubeSenseRMSMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.ucLubeSenseRMSMajor, "ucLubeSenseRMSMajor");
            this.ucLubeSenseRMSMajor.Name = "ucLubeSenseRMSMajor";
            // 
            // ucShowLubeSenseRMS
            // 
            _Appearance24.FontData.BoldAsString = resources.GetString("resource.BoldAsString3");
            this.ucShowLubeSenseRMS.Appearance = _Appearance24;
            this.ucShowLubeSenseRMS.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.ucShowLubeSenseRMS, "ucShowLubeSenseRMS");
            this.ucShowLubeSenseRMS.Name = "ucShowLubeSenseRMS";
            // 
            // ultraLabel95
            // 
            resources.ApplyResources(this.ultraLabel95, "ultraLabel95");
            this.ultraLabel95.Name = "ultraLabel95";
            // 
            // nLubeSenseRMSThikness
            // 
            resources.ApplyResources(this.nLubeSenseRMSThikness, "nLubeSenseRMSThikness");
            this.nLubeSenseRMSThikness.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nLubeSenseRMSThikness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nLubeSenseRMSThikness.Name = "nLubeSenseRMSThikness";
            this.nLubeSenseRMSThikness.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ultraLabel96
            // 
            resources.ApplyResources(this.ultraLabel96, "ultraLabel96");
            this.ultraLabel96.Name = "ultraLabel96";
            // 
            // ucpLubeSenseRMSColor
            // 
            this.ucpLubeSenseRMSColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpLubeSenseRMSColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            resources.ApplyResources(this.ucpLubeSenseRMSColor, "ucpLubeSenseRMSColor");
            this.ucpLubeSenseRMSColor.Name = "ucpLubeSenseRMSColor";
            // 
            // ultraLabel97
            // 
            resources.ApplyResources(this.ultraLabel97, "ultraLabel97");
            this.ultraLabel97.Name = "ultraLabel97";
            // 
            // groupBox32
            // 
            this.groupBox32.Controls.Add(this.unMainLubeSenseGreaseQtyY);
            this.groupBox32.Controls.Add(this.ucMainLubeSenseGreaseQtyY);
            this.groupBox32.Controls.Add(this.ucLubeSenseGreaseQtyLineStyle);
            this.groupBox32.Controls.Add(this.ucLubeSenseGreaseQtyMinor);
            this.groupBox32.Controls.Add(this.ucLubeSenseGreaseQtyMajor);
            this.groupBox32.Controls.Add(this.ucShowLubeSenseGreaseQty);
            this.groupBox32.Controls.Add(this.ultraLabel98);
            this.groupBox32.Controls.Add(this.nLubeSenseGreaseQtyThikness);
            this.groupBox32.Controls.Add(this.ultraLabel99);
            this.groupBox32.Controls.Add(this.ucpLubeSenseGreaseQtyColor);
            this.groupBox32.Controls.Add(this.ultraLabel100);
            this.groupBox32.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox32, "groupBox32");
            this.groupBox32.Name = "groupBox32";
            this.groupBox32.TabStop = false;
            // 
            // unMainLubeSenseGreaseQtyY
            // 
            resources.ApplyResources(this.unMainLubeSenseGreaseQtyY, "unMainLubeSenseGreaseQtyY");
            this.unMainLubeSenseGreaseQtyY.MinValue = 0;
            this.unMainLubeSenseGreaseQtyY.Name = "unMainLubeSenseGreaseQtyY";
            this.unMainLubeSenseGreaseQtyY.PromptChar = ' ';
            // 
            // ucMainLubeSenseGreaseQtyY
            // 
            this.ucMainLubeSenseGreaseQtyY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003CheckBoxButton;
            resources.ApplyResources(this.ucMainLubeSenseGreaseQtyY, "ucMainLubeSenseGreaseQtyY");
            this.ucMainLubeSenseGreaseQtyY.Name = "ucMainLubeSenseGreaseQtyY";
            // 
            // ucLubeSenseGreaseQtyLineStyle
            // 
            this.ucLubeSenseGreaseQtyLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2003;
            this.ucLubeSenseGreaseQtyLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
        }
    }
}
