// Stand-in for the SDT2xxDriverInstallation panel (the check of the handheld's USB driver on
// Windows), written for this project. The driver is a device's and is not checked here: the panel
// only says so.
using System.Windows.Forms;

namespace SDT2xxDriverInstallation.UIControls
{
    public class SDT2xxDriverCheckPanel : UserControl
    {
        private readonly Label _Label = new Label();

        public SDT2xxDriverCheckPanel()
        {
            _Label.Dock = DockStyle.Fill;
            _Label.Text = "USB driver check: not available on this system.";
            Controls.Add(_Label);
        }
    }
}
