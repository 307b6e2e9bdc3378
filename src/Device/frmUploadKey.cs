/*
 * Shows a small dialog with a key file path and a device address, prefilled with this PC's licence
 * file and the device's USB address. The upload button checks that the file exists, then sends it
 * as DeviceKeyFile through a TransferForm that closes when its single task ends. It reports
 * success or failure in a message box, and on success closes the dialog.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Base_Classes.XML;
using UltraWave_Suite.Device.Synchronisation;

namespace UltraWave_Suite.Device
{
    /// <summary>
    /// Uploads a licence key file (by default this PC's licence file) to the handheld, where its
    /// program reads it as /home/license.xml.
    /// </summary>
    public class frmUploadKey : Form
    {
        /// <summary>
        /// The remote path the upload writes to.
        /// </summary>
        public const string DeviceKeyFile = "/home/license.xml";

        /// <summary>
        /// Every caption and message is read from this resource set in the current UI culture.
        /// </summary>
        ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.Device.DeviceStrings", Assembly.GetExecutingAssembly());

        private readonly TextBox txtKeyFile = new TextBox();
        private readonly TextBox txtAddress = new TextBox();
        private readonly Button btnUpload = new Button();
        private readonly Button btnClose = new Button();

        public frmUploadKey()
        {
            Text = _ResManager.GetString("z_txtUploadKey", BLShared.CurrentUICulture);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 110);
            AddLabel(_ResManager.GetString("z_lblKeyFile", BLShared.CurrentUICulture), 14);
            AddLabel(_ResManager.GetString("z_lblDeviceAddress", BLShared.CurrentUICulture), 44);
            txtKeyFile.SetBounds(120, 12, 288, 22);
            txtKeyFile.Text = XMLLicenseInfo.LicenceFile;
            txtAddress.SetBounds(120, 42, 288, 22);
            txtAddress.Text = XMLDeviceConnection.USBAddress;
            btnUpload.SetBounds(242, 76, 80, 26);
            btnUpload.Text = _ResManager.GetString("z_btnUploadKey", BLShared.CurrentUICulture);
            btnUpload.Click += new EventHandler(btnUpload_Click);
            btnClose.SetBounds(328, 76, 80, 26);
            btnClose.Text = _ResManager.GetString("z_btnClose", BLShared.CurrentUICulture);
            btnClose.Click += delegate(object sender, EventArgs e) { Close(); };
            Controls.AddRange(new Control[] { txtKeyFile, txtAddress, btnUpload, btnClose });
            // Enter starts the upload and Escape closes the dialog.
            AcceptButton = btnUpload;
            CancelButton = btnClose;
        }

        private void AddLabel(string Text, int Top)
        {
            Label label = new Label();
            // Labels sit three pixels below the given top so their text lines up with the text
            // boxes beside them.
            label.SetBounds(12, Top + 3, 104, 18);
            label.Text = Text;
            Controls.Add(label);
        }

        /// <summary>
        /// True when the key file went to the device.
        /// </summary>
        public bool UploadKey()
        {
            // Checked before any connection is opened; the message ends with the path that was not
            // found.
            if (!File.Exists(txtKeyFile.Text))
            {
                MessageBox.Show(_ResManager.GetString("z_msgKeyFileMissing", BLShared.CurrentUICulture) + txtKeyFile.Text, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Not kept open and given no transfer callbacks, so the dialog's own progress bar is
            // the only display.
            TransferForm transferForm = new TransferForm(txtAddress.Text, false, null, null, null);
            transferForm.AddUploadScpFile(txtKeyFile.Text, DeviceKeyFile);
            transferForm.ShowDialog();
            // Empties the queue once the single upload has run.
            transferForm.ClearFiles();
            // A failure is logged at error level.
            Log.Instance.LogMsg("Key upload to " + txtAddress.Text + (transferForm.p_result ? " done." : " failed."), transferForm.p_result ? Log.Level.Verbose : Log.Level.Error);
            return transferForm.p_result;
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                if (UploadKey())
                {
                    MessageBox.Show(_ResManager.GetString("z_msgKeyUploaded", BLShared.CurrentUICulture), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Close();
                }
                else if (File.Exists(txtKeyFile.Text))
                {
                    // The resource text holds line breaks as a literal backslash and n, which are
                    // turned into real newlines here.
                    MessageBox.Show(_ResManager.GetString("String43", BLShared.CurrentUICulture).Replace("\\n", "\n"), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // Any exception is rethrown as SDTException naming this form and handler.
                throw new SDTException(ex.Message, "frmUploadKey", "btnUpload_Click(object sender, EventArgs e)");
            }
        }
    }
}
