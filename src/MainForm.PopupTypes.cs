/*
 * Defines MainForm's nested PopupTypes enum with two values, none and UASupdate.
 */
using System.Windows.Forms;
using SDT2xxDriverInstallation;
using System.Net.NetworkInformation;
using Infragistics.Win;
using Microsoft.Win32;


namespace UltraWave_Suite {
    public partial class MainForm : Form {
        public enum PopupTypes {
            /// <summary>
            /// Zero value, so an unassigned PopupTypes field is none.
            /// </summary>
            none,
            UASupdate
        };
    }
}
