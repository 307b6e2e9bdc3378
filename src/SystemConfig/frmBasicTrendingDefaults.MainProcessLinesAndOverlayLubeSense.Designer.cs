using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Xml.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Transactions;
using Infragistics.Win.UltraWinTabControl;
using System.Management;
using System.Security.Principal;
using System.Net.Mail;
using System.Net.Mime;
using Infragistics.Shared;

namespace UltraWave_Suite.SystemConfig
{
    public partial class frmBasicTrendingDefaults : System.Windows.Forms.Form
    {
        /// <summary>
        /// Designer layout for trend and overlay panels. Texts and positions come from the form's
        /// resources. Line thickness runs from 1 to 5, and fixed Y scales never go below 0.
        /// </summary>
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBasicTrendingDefaults));
            Infragistics.Win.ValueListItem valueListItem82 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem83 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem84 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem76 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem77 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem78 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem73 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem74 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem75 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem70 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem71 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem72 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo2 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Save Overlay Settings [Ctrl+S]", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem55 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem56 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem57 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem11 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem12 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem112 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem113 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem114 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            this.unMainHumRelHumY.PromptChar = ' ';
            // 
            // ucMainHumRelHumY
            // 
            this.ucMainHumRelHumY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucMainHumRelHumY, "ucMainHumRelHumY");
            this.ucMainHumRelHumY.Name = "ucMainHumRelHumY";
            // 
            // ucHumRelHumLineStyle
            // 
            this.ucHumRelHumLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucHumRelHumLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem82.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem82, "valueListItem82");
            valueListItem82.ForceApplyResources = "";
            valueListItem83.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem83, "valueListItem83");
            valueListItem83.ForceApplyResources = "";
            valueListItem84.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem84, "valueListItem84");
            valueListItem84.ForceApplyResources = "";
            this.ucHumRelHumLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem82,
            valueListItem83,
            valueListItem84});
            resources.ApplyResources(this.ucHumRelHumLineStyle, "ucHumRelHumLineStyle");
            this.ucHumRelHumLineStyle.Name = "ucHumRelHumLineStyle";
            // 
            // ucHumRelHumMinor
            // 
            this.ucHumRelHumMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucHumRelHumMinor, "ucHumRelHumMinor");
            this.ucHumRelHumMinor.Name = "ucHumRelHumMinor";
            // 
            // ucHumRelHumMajor
            // 
            this.ucHumRelHumMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucHumRelHumMajor, "ucHumRelHumMajor");
            this.ucHumRelHumMajor.Name = "ucHumRelHumMajor";
            // 
            // ucShowHumRelHum
            // 
            appearance14.FontData.BoldAsString = resources.GetString("resource.BoldAsString14");
            this.ucShowHumRelHum.Appearance = appearance14;
            this.ucShowHumRelHum.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucShowHumRelHum, "ucShowHumRelHum");
            this.ucShowHumRelHum.Name = "ucShowHumRelHum";
            // 
            // ultraLabel39
            // 
            resources.ApplyResources(this.ultraLabel39, "ultraLabel39");
            this.ultraLabel39.Name = "ultraLabel39";
            // 
            // nHumRelHumThikness
            // 
            resources.ApplyResources(this.nHumRelHumThikness, "nHumRelHumThikness");
            this.nHumRelHumThikness.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nHumRelHumThikness.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nHumRelHumThikness.Name = "nHumRelHumThikness";
            this.nHumRelHumThikness.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ultraLabel40
            // 
            resources.ApplyResources(this.ultraLabel40, "ultraLabel40");
            this.ultraLabel40.Name = "ultraLabel40";
            // 
            // ucpHumRelHumColor
            // 
            this.ucpHumRelHumColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpHumRelHumColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpHumRelHumColor, "ucpHumRelHumColor");
            this.ucpHumRelHumColor.Name = "ucpHumRelHumColor";
            // 
            // ultraLabel41
            // 
            resources.ApplyResources(this.ultraLabel41, "ultraLabel41");
            this.ultraLabel41.Name = "ultraLabel41";
            // 
            // ultraPanelTemperature
            // 
            this.ultraPanelTemperature.ClientArea.Controls.Add(this.groupBox15);
            resources.ApplyResources(this.ultraPanelTemperature, "ultraPanelTemperature");
            this.ultraPanelTemperature.Name = "ultraPanelTemperature";
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.unMainTempValueY);
            this.groupBox15.Controls.Add(this.ucMainTempValueY);
            this.groupBox15.Controls.Add(this.ucTempLineStyle);
            this.groupBox15.Controls.Add(this.ucTempValueMinor);
            this.groupBox15.Controls.Add(this.ucTempValueMajor);
            this.groupBox15.Controls.Add(this.ucShowTempValue);
            this.groupBox15.Controls.Add(this.ultraLabel45);
            this.groupBox15.Controls.Add(this.nTempThikness);
            this.groupBox15.Controls.Add(this.ultraLabel46);
            this.groupBox15.Controls.Add(this.ucpTempValueColor);
            this.groupBox15.Controls.Add(this.ultraLabel47);
            this.groupBox15.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox15, "groupBox15");
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.TabStop = false;
            // 
            // unMainTempValueY
            // 
            resources.ApplyResources(this.unMainTempValueY, "unMainTempValueY");
            this.unMainTempValueY.MinValue = 0;
            this.unMainTempValueY.Name = "unMainTempValueY";
            this.unMainTempValueY.PromptChar = ' ';
            // 
            // ucMainTempValueY
            // 
            this.ucMainTempValueY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucMainTempValueY, "ucMainTempValueY");
            this.ucMainTempValueY.Name = "ucMainTempValueY";
            // 
            // ucTempLineStyle
            // 
            this.ucTempLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucTempLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem76.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem76, "valueListItem76");
            valueListItem76.ForceApplyResources = "";
            valueListItem77.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem77, "valueListItem77");
            valueListItem77.ForceApplyResources = "";
            valueListItem78.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem78, "valueListItem78");
            valueListItem78.ForceApplyResources = "";
            this.ucTempLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem76,
            valueListItem77,
            valueListItem78});
            resources.ApplyResources(this.ucTempLineStyle, "ucTempLineStyle");
            this.ucTempLineStyle.Name = "ucTempLineStyle";
            // 
            // ucTempValueMinor
            // 
            this.ucTempValueMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucTempValueMinor, "ucTempValueMinor");
            this.ucTempValueMinor.Name = "ucTempValueMinor";
            // 
            // ucTempValueMajor
            // 
            this.ucTempValueMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucTempValueMajor, "ucTempValueMajor");
            this.ucTempValueMajor.Name = "ucTempValueMajor";
            // 
            // ucShowTempValue
            // 
            appearance15.FontData.BoldAsString = resources.GetString("resource.BoldAsString15");
            this.ucShowTempValue.Appearance = appearance15;
            this.ucShowTempValue.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucShowTempValue, "ucShowTempValue");
            this.ucShowTempValue.Name = "ucShowTempValue";
            // 
            // ultraLabel45
            // 
            resources.ApplyResources(this.ultraLabel45, "ultraLabel45");
            this.ultraLabel45.Name = "ultraLabel45";
            // 
            // nTempThikness
            // 
            resources.ApplyResources(this.nTempThikness, "nTempThikness");
            this.nTempThikness.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nTempThikness.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nTempThikness.Name = "nTempThikness";
            this.nTempThikness.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ultraLabel46
            // 
            resources.ApplyResources(this.ultraLabel46, "ultraLabel46");
            this.ultraLabel46.Name = "ultraLabel46";
            // 
            // ucpTempValueColor
            // 
            this.ucpTempValueColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpTempValueColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpTempValueColor, "ucpTempValueColor");
            this.ucpTempValueColor.Name = "ucpTempValueColor";
            // 
            // ultraLabel47
            // 
            resources.ApplyResources(this.ultraLabel47, "ultraLabel47");
            this.ultraLabel47.Name = "ultraLabel47";
            // 
            // ultraPanelRPM
            // 
            this.ultraPanelRPM.ClientArea.Controls.Add(this.groupBox16);
            resources.ApplyResources(this.ultraPanelRPM, "ultraPanelRPM");
            this.ultraPanelRPM.Name = "ultraPanelRPM";
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.unMainRPMValueY);
            this.groupBox16.Controls.Add(this.ucMainRPMValueY);
            this.groupBox16.Controls.Add(this.ucRPMLineStyle);
            this.groupBox16.Controls.Add(this.ucRPMValueMinor);
            this.groupBox16.Controls.Add(this.ucRPMValueMajor);
            this.groupBox16.Controls.Add(this.ucShowRPMValue);
            this.groupBox16.Controls.Add(this.ultraLabel48);
            this.groupBox16.Controls.Add(this.nRPMThikness);
            this.groupBox16.Controls.Add(this.ultraLabel49);
            this.groupBox16.Controls.Add(this.ucpRPMValueColor);
            this.groupBox16.Controls.Add(this.ultraLabel50);
            this.groupBox16.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox16, "groupBox16");
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.TabStop = false;
            // 
            // unMainRPMValueY
            // 
            resources.ApplyResources(this.unMainRPMValueY, "unMainRPMValueY");
            this.unMainRPMValueY.MinValue = 0;
            this.unMainRPMValueY.Name = "unMainRPMValueY";
            this.unMainRPMValueY.PromptChar = ' ';
            // 
            // ucMainRPMValueY
            // 
            this.ucMainRPMValueY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucMainRPMValueY, "ucMainRPMValueY");
            this.ucMainRPMValueY.Name = "ucMainRPMValueY";
            // 
            // ucRPMLineStyle
            // 
            this.ucRPMLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucRPMLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem73.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem73, "valueListItem73");
            valueListItem73.ForceApplyResources = "";
            valueListItem74.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem74, "valueListItem74");
            valueListItem74.ForceApplyResources = "";
            valueListItem75.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem75, "valueListItem75");
            valueListItem75.ForceApplyResources = "";
            this.ucRPMLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem73,
            valueListItem74,
            valueListItem75});
            resources.ApplyResources(this.ucRPMLineStyle, "ucRPMLineStyle");
            this.ucRPMLineStyle.Name = "ucRPMLineStyle";
            // 
            // ucRPMValueMinor
            // 
            this.ucRPMValueMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucRPMValueMinor, "ucRPMValueMinor");
            this.ucRPMValueMinor.Name = "ucRPMValueMinor";
            // 
            // ucRPMValueMajor
            // 
            this.ucRPMValueMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucRPMValueMajor, "ucRPMValueMajor");
            this.ucRPMValueMajor.Name = "ucRPMValueMajor";
            // 
            // ucShowRPMValue
            // 
            appearance16.FontData.BoldAsString = resources.GetString("resource.BoldAsString16");
            this.ucShowRPMValue.Appearance = appearance16;
            this.ucShowRPMValue.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucShowRPMValue, "ucShowRPMValue");
            this.ucShowRPMValue.Name = "ucShowRPMValue";
            // 
            // ultraLabel48
            // 
            resources.ApplyResources(this.ultraLabel48, "ultraLabel48");
            this.ultraLabel48.Name = "ultraLabel48";
            // 
            // nRPMThikness
            // 
            resources.ApplyResources(this.nRPMThikness, "nRPMThikness");
            this.nRPMThikness.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nRPMThikness.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nRPMThikness.Name = "nRPMThikness";
            this.nRPMThikness.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ultraLabel49
            // 
            resources.ApplyResources(this.ultraLabel49, "ultraLabel49");
            this.ultraLabel49.Name = "ultraLabel49";
            // 
            // ucpRPMValueColor
            // 
            this.ucpRPMValueColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpRPMValueColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpRPMValueColor, "ucpRPMValueColor");
            this.ucpRPMValueColor.Name = "ucpRPMValueColor";
            // 
            // ultraLabel50
            // 
            resources.ApplyResources(this.ultraLabel50, "ultraLabel50");
            this.ultraLabel50.Name = "ultraLabel50";
            // 
            // ultraPanelMFL
            // 
            this.ultraPanelMFL.ClientArea.Controls.Add(this.groupBox17);
            resources.ApplyResources(this.ultraPanelMFL, "ultraPanelMFL");
            this.ultraPanelMFL.Name = "ultraPanelMFL";
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.unMainMFLValueY);
            this.groupBox17.Controls.Add(this.ucMainMFLValueY);
            this.groupBox17.Controls.Add(this.ucMFLLineStyle);
            this.groupBox17.Controls.Add(this.ucMFLValueMinor);
            this.groupBox17.Controls.Add(this.ucMFLValueMajor);
            this.groupBox17.Controls.Add(this.ucShowMFLValue);
            this.groupBox17.Controls.Add(this.ultraLabel51);
            this.groupBox17.Controls.Add(this.nMFLThikness);
            this.groupBox17.Controls.Add(this.ultraLabel52);
            this.groupBox17.Controls.Add(this.ucpMFLValueColor);
            this.groupBox17.Controls.Add(this.ultraLabel53);
            this.groupBox17.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox17, "groupBox17");
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.TabStop = false;
            // 
            // unMainMFLValueY
            // 
            resources.ApplyResources(this.unMainMFLValueY, "unMainMFLValueY");
            this.unMainMFLValueY.MinValue = 0;
            this.unMainMFLValueY.Name = "unMainMFLValueY";
            this.unMainMFLValueY.PromptChar = ' ';
            // 
            // ucMainMFLValueY
            // 
            this.ucMainMFLValueY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucMainMFLValueY, "ucMainMFLValueY");
            this.ucMainMFLValueY.Name = "ucMainMFLValueY";
            // 
            // ucMFLLineStyle
            // 
            this.ucMFLLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucMFLLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem70.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem70, "valueListItem70");
            valueListItem70.ForceApplyResources = "";
            valueListItem71.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem71, "valueListItem71");
            valueListItem71.ForceApplyResources = "";
            valueListItem72.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem72, "valueListItem72");
            valueListItem72.ForceApplyResources = "";
            this.ucMFLLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem70,
            valueListItem71,
            valueListItem72});
            resources.ApplyResources(this.ucMFLLineStyle, "ucMFLLineStyle");
            this.ucMFLLineStyle.Name = "ucMFLLineStyle";
            // 
            // ucMFLValueMinor
            // 
            this.ucMFLValueMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucMFLValueMinor, "ucMFLValueMinor");
            this.ucMFLValueMinor.Name = "ucMFLValueMinor";
            // 
            // ucMFLValueMajor
            // 
            this.ucMFLValueMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucMFLValueMajor, "ucMFLValueMajor");
            this.ucMFLValueMajor.Name = "ucMFLValueMajor";
            // 
            // ucShowMFLValue
            // 
            appearance17.FontData.BoldAsString = resources.GetString("resource.BoldAsString17");
            this.ucShowMFLValue.Appearance = appearance17;
            this.ucShowMFLValue.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucShowMFLValue, "ucShowMFLValue");
            this.ucShowMFLValue.Name = "ucShowMFLValue";
            // 
            // ultraLabel51
            // 
            resources.ApplyResources(this.ultraLabel51, "ultraLabel51");
            this.ultraLabel51.Name = "ultraLabel51";
            // 
            // nMFLThikness
            // 
            resources.ApplyResources(this.nMFLThikness, "nMFLThikness");
            this.nMFLThikness.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nMFLThikness.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nMFLThikness.Name = "nMFLThikness";
            this.nMFLThikness.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ultraLabel52
            // 
            resources.ApplyResources(this.ultraLabel52, "ultraLabel52");
            this.ultraLabel52.Name = "ultraLabel52";
            // 
            // ucpMFLValueColor
            // 
            this.ucpMFLValueColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpMFLValueColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpMFLValueColor, "ucpMFLValueColor");
            this.ucpMFLValueColor.Name = "ucpMFLValueColor";
            // 
            // ultraLabel53
            // 
            resources.ApplyResources(this.ultraLabel53, "ultraLabel53");
            this.ultraLabel53.Name = "ultraLabel53";
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.ultraPanel4);
            this.ultraTabPageControl3.Controls.Add(this.ultraPanel3);
            this.ultraTabPageControl3.Controls.Add(this.ultraPanelOverlayLubeSense);
            this.ultraTabPageControl3.Controls.Add(this.ultraPanelOverlayUS);
            this.ultraTabPageControl3.Controls.Add(this.ultraPanelOverAccelero);
            this.ultraTabPageControl3.Controls.Add(this.ultraPanelOverMFL);
            this.ultraTabPageControl3.Controls.Add(this.ultraPanelOverRPM);
            this.ultraTabPageControl3.Controls.Add(this.ultraPanelOverTemperature);
            this.ultraTabPageControl3.Controls.Add(this.ultraPanelOverHumidity);
            resources.ApplyResources(this.ultraTabPageControl3, "ultraTabPageControl3");
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            // 
            // ultraPanel4
            // 
            this.ultraPanel4.ClientArea.Controls.Add(this.gFullPath);
            this.ultraPanel4.ClientArea.Controls.Add(this.cmdSaveOlay);
            this.ultraPanel4.ClientArea.Controls.Add(this.ucOverShowEvents);
            this.ultraPanel4.ClientArea.Controls.Add(this.ucOverShowAlarm);
            resources.ApplyResources(this.ultraPanel4, "ultraPanel4");
            this.ultraPanel4.Name = "ultraPanel4";
            // 
            // gFullPath
            // 
            this.gFullPath.Controls.Add(this.txtFullPath);
            resources.ApplyResources(this.gFullPath, "gFullPath");
            this.gFullPath.Name = "gFullPath";
            this.gFullPath.TabStop = false;
            // 
            // txtFullPath
            // 
            this.txtFullPath.BackColor = System.Drawing.SystemColors.Control;
            this.txtFullPath.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtFullPath, "txtFullPath");
            this.txtFullPath.Name = "txtFullPath";
            this.txtFullPath.ReadOnly = true;
            // 
            // cmdSaveOlay
            // 
            this.cmdSaveOlay.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.cmdSaveOlay, "cmdSaveOlay");
            this.cmdSaveOlay.Name = "cmdSaveOlay";
            resources.ApplyResources(ultraToolTipInfo2, "ultraToolTipInfo2");
            this.uTooTip.SetUltraToolTip(this.cmdSaveOlay, ultraToolTipInfo2);
            this.cmdSaveOlay.Click += new System.EventHandler(this.cmdSaveOlay_Click);
            // 
            // ucOverShowEvents
            // 
            this.ucOverShowEvents.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverShowEvents, "ucOverShowEvents");
            this.ucOverShowEvents.Name = "ucOverShowEvents";
            // 
            // ucOverShowAlarm
            // 
            this.ucOverShowAlarm.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverShowAlarm, "ucOverShowAlarm");
            this.ucOverShowAlarm.Name = "ucOverShowAlarm";
            // 
            // ultraPanel3
            // 
            this.ultraPanel3.ClientArea.Controls.Add(this.ultraLabel13);
            this.ultraPanel3.ClientArea.Controls.Add(this.ucOverlayList);
            this.ultraPanel3.ClientArea.Controls.Add(this.uceOverSensorGroup);
            this.ultraPanel3.ClientArea.Controls.Add(this.ultraLabel55);
            resources.ApplyResources(this.ultraPanel3, "ultraPanel3");
            this.ultraPanel3.Name = "ultraPanel3";
            // 
            // ultraLabel13
            // 
            resources.ApplyResources(this.ultraLabel13, "ultraLabel13");
            this.ultraLabel13.Name = "ultraLabel13";
            // 
            // ucOverlayList
            // 
            this.ucOverlayList.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucOverlayList.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem4.DataValue = "3";
            resources.ApplyResources(valueListItem4, "valueListItem4");
            valueListItem4.ForceApplyResources = "";
            valueListItem5.DataValue = "4";
            resources.ApplyResources(valueListItem5, "valueListItem5");
            valueListItem5.ForceApplyResources = "";
            valueListItem6.DataValue = "5";
            resources.ApplyResources(valueListItem6, "valueListItem6");
            valueListItem6.ForceApplyResources = "";
            this.ucOverlayList.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem4,
            valueListItem5,
            valueListItem6});
            resources.ApplyResources(this.ucOverlayList, "ucOverlayList");
            this.ucOverlayList.Name = "ucOverlayList";
            this.ucOverlayList.ValueChanged += new System.EventHandler(this.ucOverlayList_ValueChanged);
            // 
            // uceOverSensorGroup
            // 
            this.uceOverSensorGroup.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            resources.ApplyResources(this.uceOverSensorGroup, "uceOverSensorGroup");
            this.uceOverSensorGroup.Name = "uceOverSensorGroup";
            this.uceOverSensorGroup.ValueChanged += new System.EventHandler(this.uceOverSensorGroup_ValueChanged);
            // 
            // ultraLabel55
            // 
            resources.ApplyResources(this.ultraLabel55, "ultraLabel55");
            this.ultraLabel55.Name = "ultraLabel55";
            // 
            // ultraPanelOverlayLubeSense
            // 
            this.ultraPanelOverlayLubeSense.ClientArea.Controls.Add(this.groupBox33);
            this.ultraPanelOverlayLubeSense.ClientArea.Controls.Add(this.groupBox34);
            this.ultraPanelOverlayLubeSense.ClientArea.Controls.Add(this.groupBox35);
            this.ultraPanelOverlayLubeSense.ClientArea.Controls.Add(this.groupBox37);
            this.ultraPanelOverlayLubeSense.ClientArea.Controls.Add(this.groupBox36);
            resources.ApplyResources(this.ultraPanelOverlayLubeSense, "ultraPanelOverlayLubeSense");
            this.ultraPanelOverlayLubeSense.Name = "ultraPanelOverlayLubeSense";
            // 
            // groupBox33
            // 
            this.groupBox33.Controls.Add(this.unOverLubeSenseMaxRMSY);
            this.groupBox33.Controls.Add(this.ucOverLubeSenseMaxRMSY);
            this.groupBox33.Controls.Add(this.ucOverLubeSenseMaxRMSLineStyle);
            this.groupBox33.Controls.Add(this.ucOverLubeSenseMaxRMSMinor);
            this.groupBox33.Controls.Add(this.ucOverLubeSenseMaxRMSMajor);
            this.groupBox33.Controls.Add(this.ucShowOverLubeSenseMaxRMS);
            this.groupBox33.Controls.Add(this.ultraLabel101);
            this.groupBox33.Controls.Add(this.nOverLubeSenseMaxRMSThikness);
            this.groupBox33.Controls.Add(this.ultraLabel102);
            this.groupBox33.Controls.Add(this.ucpOverLubeSenseMaxRMSColor);
            this.groupBox33.Controls.Add(this.ultraLabel103);
            this.groupBox33.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox33, "groupBox33");
            this.groupBox33.Name = "groupBox33";
            this.groupBox33.TabStop = false;
            // 
            // unOverLubeSenseMaxRMSY
            // 
            resources.ApplyResources(this.unOverLubeSenseMaxRMSY, "unOverLubeSenseMaxRMSY");
            this.unOverLubeSenseMaxRMSY.MinValue = 0;
            this.unOverLubeSenseMaxRMSY.Name = "unOverLubeSenseMaxRMSY";
            this.unOverLubeSenseMaxRMSY.PromptChar = ' ';
            // 
            // ucOverLubeSenseMaxRMSY
            // 
            this.ucOverLubeSenseMaxRMSY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverLubeSenseMaxRMSY, "ucOverLubeSenseMaxRMSY");
            this.ucOverLubeSenseMaxRMSY.Name = "ucOverLubeSenseMaxRMSY";
            // 
            // ucOverLubeSenseMaxRMSLineStyle
            // 
            this.ucOverLubeSenseMaxRMSLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucOverLubeSenseMaxRMSLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem7.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem7, "valueListItem7");
            valueListItem7.ForceApplyResources = "";
            valueListItem8.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem8, "valueListItem8");
            valueListItem8.ForceApplyResources = "";
            valueListItem9.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem9, "valueListItem9");
            valueListItem9.ForceApplyResources = "";
            this.ucOverLubeSenseMaxRMSLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem7,
            valueListItem8,
            valueListItem9});
            resources.ApplyResources(this.ucOverLubeSenseMaxRMSLineStyle, "ucOverLubeSenseMaxRMSLineStyle");
            this.ucOverLubeSenseMaxRMSLineStyle.Name = "ucOverLubeSenseMaxRMSLineStyle";
            // 
            // ucOverLubeSenseMaxRMSMinor
            // 
            this.ucOverLubeSenseMaxRMSMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverLubeSenseMaxRMSMinor, "ucOverLubeSenseMaxRMSMinor");
            this.ucOverLubeSenseMaxRMSMinor.Name = "ucOverLubeSenseMaxRMSMinor";
            // 
            // ucOverLubeSenseMaxRMSMajor
            // 
            this.ucOverLubeSenseMaxRMSMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverLubeSenseMaxRMSMajor, "ucOverLubeSenseMaxRMSMajor");
            this.ucOverLubeSenseMaxRMSMajor.Name = "ucOverLubeSenseMaxRMSMajor";
            // 
            // ucShowOverLubeSenseMaxRMS
            // 
            appearance18.FontData.BoldAsString = resources.GetString("resource.BoldAsString18");
            this.ucShowOverLubeSenseMaxRMS.Appearance = appearance18;
            this.ucShowOverLubeSenseMaxRMS.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucShowOverLubeSenseMaxRMS, "ucShowOverLubeSenseMaxRMS");
            this.ucShowOverLubeSenseMaxRMS.Name = "ucShowOverLubeSenseMaxRMS";
            // 
            // ultraLabel101
            // 
            resources.ApplyResources(this.ultraLabel101, "ultraLabel101");
            this.ultraLabel101.Name = "ultraLabel101";
            // 
            // nOverLubeSenseMaxRMSThikness
            // 
            resources.ApplyResources(this.nOverLubeSenseMaxRMSThikness, "nOverLubeSenseMaxRMSThikness");
            this.nOverLubeSenseMaxRMSThikness.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nOverLubeSenseMaxRMSThikness.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nOverLubeSenseMaxRMSThikness.Name = "nOverLubeSenseMaxRMSThikness";
            this.nOverLubeSenseMaxRMSThikness.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ultraLabel102
            // 
            resources.ApplyResources(this.ultraLabel102, "ultraLabel102");
            this.ultraLabel102.Name = "ultraLabel102";
            // 
            // ucpOverLubeSenseMaxRMSColor
            // 
            this.ucpOverLubeSenseMaxRMSColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpOverLubeSenseMaxRMSColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpOverLubeSenseMaxRMSColor, "ucpOverLubeSenseMaxRMSColor");
            this.ucpOverLubeSenseMaxRMSColor.Name = "ucpOverLubeSenseMaxRMSColor";
            // 
            // ultraLabel103
            // 
            resources.ApplyResources(this.ultraLabel103, "ultraLabel103");
            this.ultraLabel103.Name = "ultraLabel103";
            // 
            // groupBox34
            // 
            this.groupBox34.Controls.Add(this.unOverLubeSenseCFY);
            this.groupBox34.Controls.Add(this.ucOverLubeSenseCFY);
            this.groupBox34.Controls.Add(this.ucOverLubeSenseCrestLineStyle);
            this.groupBox34.Controls.Add(this.ucOverLubeSenseCrestMinor);
            this.groupBox34.Controls.Add(this.ucOverLubeSenseCrestMajor);
            this.groupBox34.Controls.Add(this.ucShowOverLubeSenseCrest);
            this.groupBox34.Controls.Add(this.ultraLabel104);
            this.groupBox34.Controls.Add(this.nOverLubeSenseCrestThikness);
            this.groupBox34.Controls.Add(this.ultraLabel105);
            this.groupBox34.Controls.Add(this.ucpOverLubeSenseCrestColor);
            this.groupBox34.Controls.Add(this.ultraLabel106);
            this.groupBox34.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox34, "groupBox34");
            this.groupBox34.Name = "groupBox34";
            this.groupBox34.TabStop = false;
            // 
            // unOverLubeSenseCFY
            // 
            resources.ApplyResources(this.unOverLubeSenseCFY, "unOverLubeSenseCFY");
            this.unOverLubeSenseCFY.MinValue = 0;
            this.unOverLubeSenseCFY.Name = "unOverLubeSenseCFY";
            this.unOverLubeSenseCFY.PromptChar = ' ';
            // 
            // ucOverLubeSenseCFY
            // 
            this.ucOverLubeSenseCFY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverLubeSenseCFY, "ucOverLubeSenseCFY");
            this.ucOverLubeSenseCFY.Name = "ucOverLubeSenseCFY";
            // 
            // ucOverLubeSenseCrestLineStyle
            // 
            this.ucOverLubeSenseCrestLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucOverLubeSenseCrestLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem1.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem1, "valueListItem1");
            valueListItem1.ForceApplyResources = "";
            valueListItem2.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem2, "valueListItem2");
            valueListItem2.ForceApplyResources = "";
            valueListItem3.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem3, "valueListItem3");
            valueListItem3.ForceApplyResources = "";
            this.ucOverLubeSenseCrestLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
            resources.ApplyResources(this.ucOverLubeSenseCrestLineStyle, "ucOverLubeSenseCrestLineStyle");
            this.ucOverLubeSenseCrestLineStyle.Name = "ucOverLubeSenseCrestLineStyle";
            // 
            // ucOverLubeSenseCrestMinor
            // 
            this.ucOverLubeSenseCrestMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverLubeSenseCrestMinor, "ucOverLubeSenseCrestMinor");
            this.ucOverLubeSenseCrestMinor.Name = "ucOverLubeSenseCrestMinor";
            // 
            // ucOverLubeSenseCrestMajor
            // 
            this.ucOverLubeSenseCrestMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverLubeSenseCrestMajor, "ucOverLubeSenseCrestMajor");
            this.ucOverLubeSenseCrestMajor.Name = "ucOverLubeSenseCrestMajor";
            // 
            // ucShowOverLubeSenseCrest
            // 
            appearance19.FontData.BoldAsString = resources.GetString("resource.BoldAsString19");
            this.ucShowOverLubeSenseCrest.Appearance = appearance19;
            this.ucShowOverLubeSenseCrest.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucShowOverLubeSenseCrest, "ucShowOverLubeSenseCrest");
            this.ucShowOverLubeSenseCrest.Name = "ucShowOverLubeSenseCrest";
            // 
            // ultraLabel104
            // 
            resources.ApplyResources(this.ultraLabel104, "ultraLabel104");
            this.ultraLabel104.Name = "ultraLabel104";
            // 
            // nOverLubeSenseCrestThikness
            // 
            resources.ApplyResources(this.nOverLubeSenseCrestThikness, "nOverLubeSenseCrestThikness");
            this.nOverLubeSenseCrestThikness.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nOverLubeSenseCrestThikness.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nOverLubeSenseCrestThikness.Name = "nOverLubeSenseCrestThikness";
            this.nOverLubeSenseCrestThikness.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ultraLabel105
            // 
            resources.ApplyResources(this.ultraLabel105, "ultraLabel105");
            this.ultraLabel105.Name = "ultraLabel105";
            // 
            // ucpOverLubeSenseCrestColor
            // 
            this.ucpOverLubeSenseCrestColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpOverLubeSenseCrestColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpOverLubeSenseCrestColor, "ucpOverLubeSenseCrestColor");
            this.ucpOverLubeSenseCrestColor.Name = "ucpOverLubeSenseCrestColor";
            // 
            // ultraLabel106
            // 
            resources.ApplyResources(this.ultraLabel106, "ultraLabel106");
            this.ultraLabel106.Name = "ultraLabel106";
            // 
            // groupBox35
            // 
            this.groupBox35.Controls.Add(this.unOverLubeSensePeakY);
            this.groupBox35.Controls.Add(this.ucOverLubeSensePeakY);
            this.groupBox35.Controls.Add(this.ucOverLubeSensePeakLineStyle);
            this.groupBox35.Controls.Add(this.ucOverLubeSensePeakMinor);
            this.groupBox35.Controls.Add(this.ucOverLubeSensePeakMajor);
            this.groupBox35.Controls.Add(this.ucShowOverLubeSensePeak);
            this.groupBox35.Controls.Add(this.ultraLabel107);
            this.groupBox35.Controls.Add(this.nOverLubeSensePeakThikness);
            this.groupBox35.Controls.Add(this.ultraLabel108);
            this.groupBox35.Controls.Add(this.ucpOverLubeSensePeakColor);
            this.groupBox35.Controls.Add(this.ultraLabel109);
            this.groupBox35.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox35, "groupBox35");
            this.groupBox35.Name = "groupBox35";
            this.groupBox35.TabStop = false;
            // 
            // unOverLubeSensePeakY
            // 
            resources.ApplyResources(this.unOverLubeSensePeakY, "unOverLubeSensePeakY");
            this.unOverLubeSensePeakY.MinValue = 0;
            this.unOverLubeSensePeakY.Name = "unOverLubeSensePeakY";
            this.unOverLubeSensePeakY.PromptChar = ' ';
            // 
            // ucOverLubeSensePeakY
            // 
            this.ucOverLubeSensePeakY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverLubeSensePeakY, "ucOverLubeSensePeakY");
            this.ucOverLubeSensePeakY.Name = "ucOverLubeSensePeakY";
            // 
            // ucOverLubeSensePeakLineStyle
            // 
            this.ucOverLubeSensePeakLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucOverLubeSensePeakLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem55.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem55, "valueListItem55");
            valueListItem55.ForceApplyResources = "";
            valueListItem56.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem56, "valueListItem56");
            valueListItem56.ForceApplyResources = "";
            valueListItem57.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem57, "valueListItem57");
            valueListItem57.ForceApplyResources = "";
            this.ucOverLubeSensePeakLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem55,
            valueListItem56,
            valueListItem57});
            resources.ApplyResources(this.ucOverLubeSensePeakLineStyle, "ucOverLubeSensePeakLineStyle");
            this.ucOverLubeSensePeakLineStyle.Name = "ucOverLubeSensePeakLineStyle";
            // 
            // ucOverLubeSensePeakMinor
            // 
            this.ucOverLubeSensePeakMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverLubeSensePeakMinor, "ucOverLubeSensePeakMinor");
            this.ucOverLubeSensePeakMinor.Name = "ucOverLubeSensePeakMinor";
            // 
            // ucOverLubeSensePeakMajor
            // 
            this.ucOverLubeSensePeakMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverLubeSensePeakMajor, "ucOverLubeSensePeakMajor");
            this.ucOverLubeSensePeakMajor.Name = "ucOverLubeSensePeakMajor";
            // 
            // ucShowOverLubeSensePeak
            // 
            appearance20.FontData.BoldAsString = resources.GetString("resource.BoldAsString20");
            this.ucShowOverLubeSensePeak.Appearance = appearance20;
            this.ucShowOverLubeSensePeak.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucShowOverLubeSensePeak, "ucShowOverLubeSensePeak");
            this.ucShowOverLubeSensePeak.Name = "ucShowOverLubeSensePeak";
            // 
            // ultraLabel107
            // 
            resources.ApplyResources(this.ultraLabel107, "ultraLabel107");
            this.ultraLabel107.Name = "ultraLabel107";
            // 
            // nOverLubeSensePeakThikness
            // 
            resources.ApplyResources(this.nOverLubeSensePeakThikness, "nOverLubeSensePeakThikness");
            this.nOverLubeSensePeakThikness.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nOverLubeSensePeakThikness.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nOverLubeSensePeakThikness.Name = "nOverLubeSensePeakThikness";
            this.nOverLubeSensePeakThikness.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ultraLabel108
            // 
            resources.ApplyResources(this.ultraLabel108, "ultraLabel108");
            this.ultraLabel108.Name = "ultraLabel108";
            // 
            // ucpOverLubeSensePeakColor
            // 
            this.ucpOverLubeSensePeakColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpOverLubeSensePeakColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpOverLubeSensePeakColor, "ucpOverLubeSensePeakColor");
            this.ucpOverLubeSensePeakColor.Name = "ucpOverLubeSensePeakColor";
            // 
            // ultraLabel109
            // 
            resources.ApplyResources(this.ultraLabel109, "ultraLabel109");
            this.ultraLabel109.Name = "ultraLabel109";
            // 
            // groupBox37
            // 
            this.groupBox37.Controls.Add(this.unOverLubeSenseGreaseQtyY);
            this.groupBox37.Controls.Add(this.ucOverLubeSenseGreaseQtyY);
            this.groupBox37.Controls.Add(this.ucOverLubeSenseGreaseQtyLineStyle);
            this.groupBox37.Controls.Add(this.ucOverLubeSenseGreaseQtyMinor);
            this.groupBox37.Controls.Add(this.ucOverLubeSenseGreaseQtyMajor);
            this.groupBox37.Controls.Add(this.ucShowOverLubeSenseGreaseQty);
            this.groupBox37.Controls.Add(this.ultraLabel113);
            this.groupBox37.Controls.Add(this.nOverLubeSenseGreaseQtyThikness);
            this.groupBox37.Controls.Add(this.ultraLabel114);
            this.groupBox37.Controls.Add(this.ucpOverLubeSenseGreaseQtyColor);
            this.groupBox37.Controls.Add(this.ultraLabel115);
            this.groupBox37.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox37, "groupBox37");
            this.groupBox37.Name = "groupBox37";
            this.groupBox37.TabStop = false;
            // 
            // unOverLubeSenseGreaseQtyY
            // 
            resources.ApplyResources(this.unOverLubeSenseGreaseQtyY, "unOverLubeSenseGreaseQtyY");
            this.unOverLubeSenseGreaseQtyY.MinValue = 0;
            this.unOverLubeSenseGreaseQtyY.Name = "unOverLubeSenseGreaseQtyY";
            this.unOverLubeSenseGreaseQtyY.PromptChar = ' ';
            // 
            // ucOverLubeSenseGreaseQtyY
            // 
            this.ucOverLubeSenseGreaseQtyY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverLubeSenseGreaseQtyY, "ucOverLubeSenseGreaseQtyY");
            this.ucOverLubeSenseGreaseQtyY.Name = "ucOverLubeSenseGreaseQtyY";
            // 
            // ucOverLubeSenseGreaseQtyLineStyle
            // 
            this.ucOverLubeSenseGreaseQtyLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucOverLubeSenseGreaseQtyLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem10.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem10, "valueListItem10");
            valueListItem10.ForceApplyResources = "";
            valueListItem11.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem11, "valueListItem11");
            valueListItem11.ForceApplyResources = "";
            valueListItem12.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem12, "valueListItem12");
            valueListItem12.ForceApplyResources = "";
            this.ucOverLubeSenseGreaseQtyLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem10,
            valueListItem11,
            valueListItem12});
            resources.ApplyResources(this.ucOverLubeSenseGreaseQtyLineStyle, "ucOverLubeSenseGreaseQtyLineStyle");
            this.ucOverLubeSenseGreaseQtyLineStyle.Name = "ucOverLubeSenseGreaseQtyLineStyle";
            // 
            // ucOverLubeSenseGreaseQtyMinor
            // 
            this.ucOverLubeSenseGreaseQtyMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverLubeSenseGreaseQtyMinor, "ucOverLubeSenseGreaseQtyMinor");
            this.ucOverLubeSenseGreaseQtyMinor.Name = "ucOverLubeSenseGreaseQtyMinor";
            // 
            // ucOverLubeSenseGreaseQtyMajor
            // 
            this.ucOverLubeSenseGreaseQtyMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverLubeSenseGreaseQtyMajor, "ucOverLubeSenseGreaseQtyMajor");
            this.ucOverLubeSenseGreaseQtyMajor.Name = "ucOverLubeSenseGreaseQtyMajor";
            // 
            // ucShowOverLubeSenseGreaseQty
            // 
            appearance21.FontData.BoldAsString = resources.GetString("resource.BoldAsString21");
            this.ucShowOverLubeSenseGreaseQty.Appearance = appearance21;
            this.ucShowOverLubeSenseGreaseQty.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucShowOverLubeSenseGreaseQty, "ucShowOverLubeSenseGreaseQty");
            this.ucShowOverLubeSenseGreaseQty.Name = "ucShowOverLubeSenseGreaseQty";
            // 
            // ultraLabel113
            // 
            resources.ApplyResources(this.ultraLabel113, "ultraLabel113");
            this.ultraLabel113.Name = "ultraLabel113";
            // 
            // nOverLubeSenseGreaseQtyThikness
            // 
            resources.ApplyResources(this.nOverLubeSenseGreaseQtyThikness, "nOverLubeSenseGreaseQtyThikness");
            this.nOverLubeSenseGreaseQtyThikness.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nOverLubeSenseGreaseQtyThikness.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nOverLubeSenseGreaseQtyThikness.Name = "nOverLubeSenseGreaseQtyThikness";
            this.nOverLubeSenseGreaseQtyThikness.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ultraLabel114
            // 
            resources.ApplyResources(this.ultraLabel114, "ultraLabel114");
            this.ultraLabel114.Name = "ultraLabel114";
            // 
            // ucpOverLubeSenseGreaseQtyColor
            // 
            this.ucpOverLubeSenseGreaseQtyColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpOverLubeSenseGreaseQtyColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpOverLubeSenseGreaseQtyColor, "ucpOverLubeSenseGreaseQtyColor");
            this.ucpOverLubeSenseGreaseQtyColor.Name = "ucpOverLubeSenseGreaseQtyColor";
            // 
            // ultraLabel115
            // 
            resources.ApplyResources(this.ultraLabel115, "ultraLabel115");
            this.ultraLabel115.Name = "ultraLabel115";
            // 
            // groupBox36
            // 
            this.groupBox36.Controls.Add(this.unOverLubeSenseRMSY);
            this.groupBox36.Controls.Add(this.ucOverLubeSenseRMSY);
            this.groupBox36.Controls.Add(this.ucOverLubeSenseRMSLineStyle);
            this.groupBox36.Controls.Add(this.ucOverLubeSenseRMSMinor);
            this.groupBox36.Controls.Add(this.ucOverLubeSenseRMSMajor);
            this.groupBox36.Controls.Add(this.ucShowOverLubeSenseRMS);
            this.groupBox36.Controls.Add(this.ultraLabel110);
            this.groupBox36.Controls.Add(this.nOverLubeSenseRMSThikness);
            this.groupBox36.Controls.Add(this.ultraLabel111);
            this.groupBox36.Controls.Add(this.ucpOverLubeSenseRMSColor);
            this.groupBox36.Controls.Add(this.ultraLabel112);
            this.groupBox36.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox36, "groupBox36");
            this.groupBox36.Name = "groupBox36";
            this.groupBox36.TabStop = false;
            // 
            // unOverLubeSenseRMSY
            // 
            resources.ApplyResources(this.unOverLubeSenseRMSY, "unOverLubeSenseRMSY");
            this.unOverLubeSenseRMSY.MinValue = 0;
            this.unOverLubeSenseRMSY.Name = "unOverLubeSenseRMSY";
            this.unOverLubeSenseRMSY.PromptChar = ' ';
            // 
            // ucOverLubeSenseRMSY
            // 
            this.ucOverLubeSenseRMSY.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverLubeSenseRMSY, "ucOverLubeSenseRMSY");
            this.ucOverLubeSenseRMSY.Name = "ucOverLubeSenseRMSY";
            // 
            // ucOverLubeSenseRMSLineStyle
            // 
            this.ucOverLubeSenseRMSLineStyle.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.ucOverLubeSenseRMSLineStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem112.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem112, "valueListItem112");
            valueListItem112.ForceApplyResources = "";
            valueListItem113.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem113, "valueListItem113");
            valueListItem113.ForceApplyResources = "";
            valueListItem114.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem114, "valueListItem114");
            valueListItem114.ForceApplyResources = "";
            this.ucOverLubeSenseRMSLineStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem112,
            valueListItem113,
            valueListItem114});
            resources.ApplyResources(this.ucOverLubeSenseRMSLineStyle, "ucOverLubeSenseRMSLineStyle");
            this.ucOverLubeSenseRMSLineStyle.Name = "ucOverLubeSenseRMSLineStyle";
            // 
            // ucOverLubeSenseRMSMinor
            // 
            this.ucOverLubeSenseRMSMinor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverLubeSenseRMSMinor, "ucOverLubeSenseRMSMinor");
            this.ucOverLubeSenseRMSMinor.Name = "ucOverLubeSenseRMSMinor";
            // 
            // ucOverLubeSenseRMSMajor
            // 
            this.ucOverLubeSenseRMSMajor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucOverLubeSenseRMSMajor, "ucOverLubeSenseRMSMajor");
            this.ucOverLubeSenseRMSMajor.Name = "ucOverLubeSenseRMSMajor";
            // 
            // ucShowOverLubeSenseRMS
            // 
            appearance22.FontData.BoldAsString = resources.GetString("resource.BoldAsString22");
            this.ucShowOverLubeSenseRMS.Appearance = appearance22;
            this.ucShowOverLubeSenseRMS.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            resources.ApplyResources(this.ucShowOverLubeSenseRMS, "ucShowOverLubeSenseRMS");
            this.ucShowOverLubeSenseRMS.Name = "ucShowOverLubeSenseRMS";
            // 
            // ultraLabel110
            // 
            resources.ApplyResources(this.ultraLabel110, "ultraLabel110");
            this.ultraLabel110.Name = "ultraLabel110";
            // 
            // nOverLubeSenseRMSThikness
            // 
            resources.ApplyResources(this.nOverLubeSenseRMSThikness, "nOverLubeSenseRMSThikness");
            this.nOverLubeSenseRMSThikness.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nOverLubeSenseRMSThikness.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nOverLubeSenseRMSThikness.Name = "nOverLubeSenseRMSThikness";
            this.nOverLubeSenseRMSThikness.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // ultraLabel111
            // 
            resources.ApplyResources(this.ultraLabel111, "ultraLabel111");
            this.ultraLabel111.Name = "ultraLabel111";
            // 
            // ucpOverLubeSenseRMSColor
            // 
            this.ucpOverLubeSenseRMSColor.DefaultColor = System.Drawing.Color.Black;
            this.ucpOverLubeSenseRMSColor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            resources.ApplyResources(this.ucpOverLubeSenseRMSColor, "ucpOverLubeSenseRMSColor");
            this.ucpOverLubeSenseRMSColor.Name = "ucpOverLubeSenseRMSColor";
            // 
            // ultraLabel112
            // 
            resources.ApplyResources(this.ultraLabel112, "ultraLabel112");
            this.ultraLabel112.Name = "ultraLabel112";
            // 
            // ultraPanelOverlayUS
            // 
            this.ultraPanelOverlayUS.ClientArea.Controls.Add(this.groupBox18);
            this.ultraPanelOverlayUS.ClientArea.Controls.Add(this.groupBox5);
            this.ultraPanelOverlayUS.ClientArea.Controls.Add(this.groupBox6);
            this.ultraPanelOverlayUS.ClientArea.Controls.Add(this.groupBox7);
            resources.ApplyResources(this.ultraPanelOverlayUS, "ultraPanelOverlayUS");
            this.ultraPanelOverlayUS.Name = "ultraPanelOverlayUS";
            // 
            // groupBox18
            // 
            this.groupBox18.Controls.Add(this.unOverUSMaxRMSY);
            this.groupBox18.Controls.Add(this.ucOverUSMaxRMSY);
            this.groupBox18.Controls.Add(this.ucOverUSMaxRMSLineStyle);
            this.groupBox18.Controls.Add(this.ucOverUSMaxRMSMinor);
            this.groupBox18.Controls.Add(this.ucOverUSMaxRMSMajor);
            this.groupBox18.Controls.Add(this.ucShowOverUSMaxRMS);
            this.groupBox18.Controls.Add(this.ultraLabel56);
            this.groupBox18.Controls.Add(this.nOverUSMaxRMSThikness);
            this.groupBox18.Controls.Add(this.ultraLabel57);
            this.groupBox18.Controls.Add(this.ucpOverUSMaxRMSColor);
            this.groupBox18.Controls.Add(this.ultraLabel58);
            this.groupBox18.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.groupBox18, "groupBox18");
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.TabStop = false;
            // 
            // unOverUSMaxRMSY
            // 
            resources.ApplyResources(this.unOverUSMaxRMSY, "unOverUSMaxRMSY");
            this.unOverUSMaxRMSY.MinValue = 0;
            this.unOverUSMaxRMSY.Name = "unOverUSMaxRMSY";
            this.unOverUSMaxRMSY.PromptChar = ' ';
        }
    }
}
