using System;
using System.Windows.Forms;

using SDT.UltraWave.Utils;
using UltraWaveInterface.Database;
using UltraWaveInterface.Data;

namespace UltraWave_Suite.SystemConfig
{
    public partial class frmBasicTrendingDefaults : Form
    {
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

        private void frmBasicTrendingDefaults_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    this.Close();
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Return)
                {
                    SaveMain();
                }
                else if (e.Control && (e.KeyCode == System.Windows.Forms.Keys.S) && cmdSaveOlay.Enabled)
                {
                    SaveOverlay();
                }
            }
            catch (Exception ex)
            {
                // The failure is rethrown as an SDTException carrying the form and handler names.
                // Only the message text is passed on.
                throw new SDTException(ex.Message, "frmBasicTrendingDefaults", "frmBasicTrendingDefaults_KeyDown(object sender, KeyEventArgs e)");
            }
        }

        #region ultraDateTimeEditor3/UltraDateTimeEditor2 - Date Range controls

        private void dtpMesFrom_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                SetMinimumDate();
            }
            catch (Exception ex)
            {
                // Errors here are logged and not rethrown, so a failed date adjustment leaves the
                // form open.
                Log.Instance.LogMsg(ex.Message, Log.Level.Error);
            }
        }

        private void SetMinimumDate()
        {
            try
            {
                // To is moved up before MinDate is set, so it already meets the new minimum. From
                // 10 March with To 5 March gives To 10 March, then a minimum of 10 March.
                if (dtpMesTo.DateTime < dtpMesFrom.DateTime)
                {
                    dtpMesTo.DateTime = dtpMesFrom.DateTime;
                }
                // From is the lower bound for To, so the end date cannot be picked earlier than
                // the start date.
                dtpMesTo.MinDate = dtpMesFrom.DateTime;
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg(ex.Message, Log.Level.Error);
            }
        }

        #endregion


        #region uceSensorGroup - Sensor Group Selection

        private void uceSensorGroup_SelectionChanged(object sender, EventArgs e)
        {
            // Every panel is hidden first so that only the matching one shows afterwards. A value
            // not listed below leaves all the panels hidden.
            ultraPanelUS.Visible = false;
            ultraPanelTemperature.Visible = false;
            ultraPanelRPM.Visible = false;
            ultraPanelMFL.Visible = false;
            ultraPanelHumidity.Visible = false;
            ultraPanelAccelero.Visible = false;
            ultraPanelLubeSense.Visible = false;
            ultraPanelAll.Visible = false;

            // The DataValue text must match one of these case labels exactly, including case, for
            // a panel to show.
            switch (uceSensorGroup.SelectedItem.DataValue.ToString())
            {
                case "Ultrasound":
                    ultraPanelUS.Visible = true;
                    break;
                case "Temperature":
                    ultraPanelTemperature.Visible = true;
                    break;
                case "RPM":
                    ultraPanelRPM.Visible = true;
                    break;
                case "MFL":
                    ultraPanelMFL.Visible = true;
                    break;
                case "Humidity":
                    ultraPanelHumidity.Visible = true;
                    break;
                case "Vibration":
                    ultraPanelAccelero.Visible = true;
                    break;
                case "LUBEsense":
                    ultraPanelLubeSense.Visible = true;
                    break;
                // "All" has its own panel, which is shown alone in place of the single sensor
                // panels.
                case "All":
                    ultraPanelAll.Visible = true;
                    break;
            }
        }

        #endregion


        #region uceOverSensorGroup - Overlay Analysis Tab - Sensor Group Selection

        private void uceOverSensorGroup_ValueChanged(object sender, EventArgs e)
        {
            // This hides the overlay panels the same way. There is no overlay "All" case, so
            // choosing "All" or any unlisted value leaves every overlay panel hidden.
            ultraPanelOverlayUS.Visible = false;
            ultraPanelOverTemperature.Visible = false;
            ultraPanelOverRPM.Visible = false;
            ultraPanelOverMFL.Visible = false;
            ultraPanelOverHumidity.Visible = false;
            ultraPanelOverAccelero.Visible = false;
            ultraPanelOverlayLubeSense.Visible = false;

            switch (uceOverSensorGroup.SelectedItem.DataValue.ToString())
            {
                case "Ultrasound":
                    ultraPanelOverlayUS.Visible = true;
                    break;
                case "Temperature":
                    ultraPanelOverTemperature.Visible = true;
                    break;
                case "RPM":
                    ultraPanelOverRPM.Visible = true;
                    break;
                case "MFL":
                    ultraPanelOverMFL.Visible = true;
                    break;
                case "Humidity":
                    ultraPanelOverHumidity.Visible = true;
                    break;
                case "Vibration":
                    ultraPanelOverAccelero.Visible = true;
                    break;
                case "LUBEsense":
                    ultraPanelOverlayLubeSense.Visible = true;
                    break;
            }
        }

        #endregion
    }
}
