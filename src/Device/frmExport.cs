using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Base_Classes.XML;
using UltraWave_Suite.Device.Synchronisation;
using UltraWave_Suite.Device.Update;
using System.Resources;
using System.Reflection;
using FSM.DotNetSSH;
using SDT2xxDriverInstallation;

namespace UltraWave_Suite.Device
{
    public partial class frmExport : Form
    {
        #region constants and variables

        static string _CompanyLabel = "SDT";

        #region Resource Variables

        /// <summary>
        /// Looks up localized texts in the DeviceStrings resources of this assembly; many of them
        /// contain the two characters backslash and n, which callers turn into real line breaks
        /// with Replace before showing them.
        /// </summary>
        ResourceManager _ResManager = new ResourceManager("UltraWave_Suite.Device.DeviceStrings", Assembly.GetExecutingAssembly());

        #endregion Resource Variables

        string m_MyDocFolder = BLShared.GetAllUsersPublicFolder(); 
        /// <summary>
        /// Set only by the bool constructor; when true, the start button runs UpdateFirmware
        /// instead of asking to export.
        /// </summary>
        private bool m_FirmwareUpdate;
        private string m_progress_text;
        private string m_subProgress_text;
        /// <summary>
        /// Mirrors progressBar1.Value after the setter's clamp, so a += on p_progress_value adds to
        /// the clamped value, not to the value last requested.
        /// </summary>
        private int m_progress_value;

        #endregion

        /// <summary>
        /// Prepares the window for an export: USB mode selected, the address box locked, and the
        /// box prefilled with the last stored address, or the USB address when none is stored.
        /// </summary>
        public frmExport()
        {
            InitializeComponent();

            // Replaces the maximum of 20 set in InitializeComponent; 130 is the scale that
            // Export's fixed steps of 10 are measured on, and Export sets it back after a forced
            // update has changed it.
            progressBar1.Maximum = 130;
            // With USB checked, Export and UpdateFirmware overwrite the address box with the USB
            // address, so the prefilled text only matters once Custom is chosen.
            btn_USB.Checked = true;
            txt_ImportIP.Enabled = false;

            // A failure to read the connection file doesn't stop the window from opening: it is
            // logged, the user is told, and the address box keeps its previous text.
            try
            {
                XMLDeviceConnection xmldeviceconnection = new XMLDeviceConnection();
                String ip = String.Empty;
                // LoadSDT270IP fills ip through the ref parameter and reports by its result
                // whether an address was stored.
                if (xmldeviceconnection.LoadSDT270IP(ref ip))
                    txt_ImportIP.Text = ip;
                else
                    txt_ImportIP.Text = XMLDeviceConnection.USBAddress;
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("frmExport: Error loading default IP from device connectivity file: " + ex.Message, Log.Level.Error);
                MessageBox.Show(_ResManager.GetString("String35", BLShared.CurrentUICulture));
            }
        }

        /// <summary>
        /// The firmware update window: the same window, whose start button installs the update
        /// that the update service names for the connected device.
        /// </summary>
        public frmExport(bool FirmwareUpdate) : this()
        {
            // Chained to the parameterless constructor, so the address box is already filled and
            // USB selected when the mode is stored.
            m_FirmwareUpdate = FirmwareUpdate;
            // Only the true case changes the title; false gives the same window as the
            // parameterless constructor.
            if (FirmwareUpdate)
                Text = "Update Firmware";
        }

        /// <summary>
        /// Identifies the device, downloads the update the service names for it and installs it
        /// with the forced update's steps; the device restarts when more than its program changed.
        /// </summary>
        private void UpdateFirmware()
        {
            // Any exception, including one from parsing the PCB issue or from the download, ends
            // in the catch below with a log entry and its message; the window stays open.
            try
            {
                // In USB mode the fixed USB address replaces whatever the box holds, so every
                // later TransferForm goes to it.
                if (btn_USB.Checked)
                    txt_ImportIP.Text = XMLDeviceConnection.USBAddress;
                p_progress_text = "Checking device";
                // Null for the three transfer callbacks means this download does not drive the
                // sub-progress bar.
                TransferForm identification = new TransferForm(txt_ImportIP.Text, false, null, null, null);
                // The local target is the path in XMLDeviceInfo.DeviceInfoFile; ShowDialog blocks
                // until the transfer dialog closes, and p_result then tells whether the transfer
                // worked.
                identification.AddDownloadScpFile(XMLDeviceInfo.DeviceInfoFile, @"/var/lock/sdt270appInfo.xml");
                identification.ShowDialog();
                if (!identification.p_result)
                {
                    // An identification failure in this mode shows an error and returns without
                    // closing the window, whereas Export closes it.
                    MessageBox.Show(_ResManager.GetString("String43", BLShared.CurrentUICulture).Replace("\\n", "\n"), _ResManager.GetString("String39", BLShared.CurrentUICulture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Parses the file just downloaded; the resulting object both decides the device
                // type and is handed to the update service.
                XMLDeviceInfo deviceInfo = DeviceUpdate.LoadDeviceInfo(true);
                // PCB issue "9" gives mk2, any other non-empty issue up to 8 gives mk1, and an
                // empty issue or one above 9 gives unknown; for example "4" gives mk1 and "12"
                // gives unknown. A non-numeric issue makes Convert.ToInt32 throw into the catch
                // below.
                BLShared.DeviceTypeConnected = deviceInfo.p_PCBIssue == "9" ? BLShared.DeviceType.SDT270_mk2
                    : (deviceInfo.p_PCBIssue != string.Empty && Convert.ToInt32(deviceInfo.p_PCBIssue) <= 8) ? BLShared.DeviceType.SDT270_mk1 : BLShared.DeviceType.unknown;

                p_progress_text = "Downloading the update";
                // Downloads into DeviceUpdate.DownloadFolder. The first callback moves the
                // sub-progress bar by the reported percent; the second makes its max the bar's
                // maximum while keeping the current sub-progress text, and ignores min and value.
                DeviceUpdate update = DeviceUpdate.Download(deviceInfo, DeviceUpdate.DownloadFolder,
                    delegate(int percent) { SetSubProgressValue(percent); }, delegate(int min, int max, int value) { SetSubProgressText(p_subProgress_text, max); });
                // All four image fields null means nothing needs installing; the program, library
                // and archive lists need no check, because ForceDeviceUpdate_New installs them
                // only alongside a kernel.
                if (update.p_Firmware == null && update.p_Kernel == null && update.p_Fpga == null && update.p_Uboot == null)
                {
                    p_progress_text = "The device is up to date.";
                    // The service's p_Message is appended to the up-to-date text.
                    MessageBox.Show(p_progress_text + " " + update.p_Message);
                    return;
                }
                p_progress_text = "Updating the device";
                p_progress_value = 0;
                // Sizes the overall bar for the coming steps, each of which adds 10: for example 2
                // programs, 1 library and 1 archive give 80 + 10 + 40 + 20 = 150.
                progressBar1.Maximum = 80 + update.p_Libs.Count * 10 + update.p_Programs.Count * 20 + update.p_Archives.Count * 20;
                // On false the helper has already shown its error, so this method just returns and
                // the window stays open.
                if (!ForceDeviceUpdate_New(update.p_Firmware, update.p_Fpga, update.p_Kernel, update.p_Uboot, update.p_Programs, update.p_Libs, update.p_Archives))
                    return;
                // When a kernel, bitstream or boot loader was sent, ForceDeviceUpdate_New did not
                // restart the application itself, so the device is rebooted here instead.
                if (update.p_Kernel != null || update.p_Fpga != null || update.p_Uboot != null)
                {
                    TransferForm rebootForm = new TransferForm(txt_ImportIP.Text, false, null, null, null);
                    rebootForm.AddSystemCommandScp(@"/sbin/reboot", false);
                    rebootForm.ShowDialog();
                }
                // Fills the bar before the final message, whatever count the steps reached.
                p_progress_value = progressBar1.Maximum;
                MessageBox.Show(_ResManager.GetString("z_msgUpdateCompletedRestart", BLShared.CurrentUICulture).Replace("\\n", "\n"), _ResManager.GetString("z_capUpdateCompletedRestart", BLShared.CurrentUICulture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The window closes only on success; the early returns above leave it open for
                // another try.
                Close();
            }
            catch (Exception ex)
            {
                Log.Instance.LogMsg("Firmware update error: " + ex.Message, Log.Level.Error);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Runs the full export: checks the address, identifies the device, forces an update when
        /// its kernel version is below a per-model threshold, builds and uploads the database, then
        /// restarts the application or the device and closes the window on success. Every failing
        /// step logs, shows a message and returns; some of them also close the window.
        /// </summary>
        private void Export()
        {
            try
            {
                #region connection check

                // USB mode needs no check, because the fixed USB address replaces the box's text.
                if (btn_USB.Checked == true)
                {
                    txt_ImportIP.Text = XMLDeviceConnection.USBAddress;
                }
                else
                {
                    try
                    {
                        string[] split_ip = txt_ImportIP.Text.Split('.');
                        if (split_ip.Length == 4)
                        {
                            int count = 1;
                            foreach (String s in split_ip)
                            {
                                // Convert.ToByte already limits a part to 0 to 255, and this check
                                // refuses 255 as well. A part above 255, such as 300, makes
                                // Convert.ToByte throw OverflowException, which neither handler
                                // below catches, so the outer catch logs it and shows its message.
                                if (Convert.ToByte(s) >= 255)
                                {
                                    // count is the 1-based position of the refused part, formatted
                                    // into the String36 message.
                                    throw new UltraWave_Suite.Exceptions.ParseException(String.Format(_ResManager.GetString("String36", BLShared.CurrentUICulture), count));
                                }
                                count++;
                            }
                        }
                        else
                        {
                            throw new UltraWave_Suite.Exceptions.ParseException(_ResManager.GetString("String37", BLShared.CurrentUICulture));
                        }
                    }
                    catch (UltraWave_Suite.Exceptions.ParseException ex)
                    {
                        // The ParseException text from the checks above follows the localized
                        // prefix; the method returns before any transfer starts.
                        MessageBox.Show(_ResManager.GetString("String38", BLShared.CurrentUICulture) + ex.Message, _ResManager.GetString("String39", BLShared.CurrentUICulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        Log.Instance.LogMsg("No correct IP address: " + ex.Message, Log.Level.Error);
                        return;
                    }
                    catch (FormatException ex)
                    {
                        MessageBox.Show(_ResManager.GetString("String40", BLShared.CurrentUICulture) + ex.Message, _ResManager.GetString("String39", BLShared.CurrentUICulture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        Log.Instance.LogMsg("No correct IP address: " + ex.Message, Log.Level.Error);
                        return;
                    }
                }

                #endregion connection check

                // From here on the address has passed the check; the overall bar restarts from
                // zero on its 130 scale.
                p_progress_text = @"Checking device";
                p_progress_value = 0;

                Log.Instance.LogMsg("Loading device information from from device " + txt_ImportIP.Text,Log.Level.Verbose);
                try
                {
                    // Unlike the firmware path, this identification transfer reports through the
                    // sshCp_ handlers, so the sub-progress bar shows its byte count.
                    TransferForm identificationTransferForm = new TransferForm(txt_ImportIP.Text, false,
                        new FileTransferEvent(sshCp_OnTransferStart), new FileTransferEvent(sshCp_OnTransferProgress), new FileTransferEvent(sshCp_OnTransferEnd));
                    identificationTransferForm.AddDownloadScpFile(Base_Classes.XML.XMLDeviceInfo.DeviceInfoFile, @"/var/lock/sdt270appInfo.xml");
                    identificationTransferForm.ShowDialog();
                    // A failed download is turned into an exception so that the catch below
                    // handles it like any thrown error: log, message and close the window.
                    if (!identificationTransferForm.p_result)
                    {
                        identificationTransferForm.ClearFiles();
                        throw new Exception("Transfer timeout.");
                    }
                    identificationTransferForm.ClearFiles();
                }
                catch (Exception ex)
                {
                    // Any exception from creating or running the identification dialog, including
                    // the timeout thrown above, closes the window.
                    Log.Instance.LogMsg("Error transferring identification file from device at address " + txt_ImportIP.Text + " exception: " + ex.Message, Log.Level.Error);
                    string msg = _ResManager.GetString("String43", BLShared.CurrentUICulture).Replace("\\n", "\n");
                    string cap = _ResManager.GetString("String42", BLShared.CurrentUICulture).Replace("\\n", "\n");
                    MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                    return;
                }
                // Unlike UpdateFirmware, which goes through DeviceUpdate.LoadDeviceInfo, this path
                // reads the downloaded file itself; the version fields used in the forced update
                // come from this object.
                XMLDeviceInfo XMLDeviceInfo = new XMLDeviceInfo();
                XMLDeviceInfo.OpenDocument();
                XMLDeviceInfo.LoadDeviceInfo();
                // The type starts as unknown and stays so for an empty PCB issue or one above 9;
                // for example "7" gives mk1, "9" gives mk2 and "10" stays unknown. A non-numeric
                // issue throws FormatException into the outer catch.
                BLShared.DeviceTypeConnected = BLShared.DeviceType.unknown;
                if (XMLDeviceInfo.p_PCBIssue != string.Empty)
                {
                    if (Convert.ToInt32(XMLDeviceInfo.p_PCBIssue) <= 8)
                    {
                        BLShared.DeviceTypeConnected = BLShared.DeviceType.SDT270_mk1;
                    }
                    else if (Convert.ToInt32(XMLDeviceInfo.p_PCBIssue) == 9)
                    {
                        BLShared.DeviceTypeConnected = BLShared.DeviceType.SDT270_mk2;
                    }
                }
                Log.Instance.LogMsg("Loaded device parameters " + XMLDeviceInfo.ToString(), Log.Level.Verbose);

                // Clears the sub-progress label and bar left over from the identification
                // transfer.
                HideSubProgressbar();
                // The business logic builds the export for this address; its five delegates route
                // its progress into this window's two bars and labels, so they are attached before
                // BL.Export runs.
                DeviceBusinessLogic BL = new DeviceBusinessLogic(DeviceBusinessLogic.Modes.Export, txt_ImportIP.Text);
                BL.p_ProgressValueDelegate += new ProgressValueDelegate(ProgressValue);
                BL.p_ProgressStringDelegate += new ProgressStringDelegate(ProgressString);
                BL.p_HideSubProgressDelegate += new HideSubProgressDelegate(HideSubProgressbar);
                BL.p_SubProgressStringDelegate += new SubProgressStringDelegate(this.SetSubProgressText);
                BL.p_SubProgressValueDelegate += new SubProgressValueDelegate(this.SetSubProgressValue);

                #region Force update

                // updateRequested records that a forced update was installed, and reboot that the
                // mk2 bitstream was part of it; together they decide whether the end restarts the
                // application, reboots the device or powers it off.
                Boolean updateRequested = false;
                Boolean reboot = false;

                if (BLShared.DeviceTypeConnected == BLShared.DeviceType.SDT270_mk1)
                {
                    // An mk1 device whose kernel version is below 1131 gets the bundled mk1 update
                    // set before the export; a non-numeric version throws into the outer catch.
                    if (Convert.ToInt32(XMLDeviceInfo.p_kernelVersion) < 1131)
                    {
                        p_progress_text = "Force device update";
                        p_progress_value = 0;
                        // The bundled files are fixed names in the firmware folder beside the
                        // program; FirmwareFolder ends with a separator, so plain concatenation
                        // builds the path.
                        string firmwarefilename = FirmwareFolder("firmware") + @"sdt270app.r1139";
                        string fpgafilename = FirmwareFolder("firmware") + @"sdt270.bit.r378";
                        string kernelfilename = FirmwareFolder("firmware") + @"uImage.r1131";
                        List<FTPFile> progList = new List<FTPFile>();
                        List<FTPFile> libList = new List<FTPFile>();
                        List<FTPFile> arcList = new List<FTPFile>();
                        FTPFile tempFtpFile;
                        // FTPFile keeps folder and name apart: ForceDeviceUpdate_New joins them
                        // for the local path but uses the name alone for the remote one, so
                        // calibserver.r959 is uploaded as /sbin/calibserver.
                        tempFtpFile = new FTPFile(FirmwareFolder("firmware") + @"", "calibserver.r959");
                        progList.Add(tempFtpFile);
                        tempFtpFile = new FTPFile(FirmwareFolder("firmware") + @"", "updateserver.r906");
                        progList.Add(tempFtpFile);
                        tempFtpFile = new FTPFile(FirmwareFolder("firmware") + @"", "libsqlite3-3.6.23.1.so.0");
                        libList.Add(tempFtpFile);
                        tempFtpFile = new FTPFile(FirmwareFolder("firmware") + @"", "libsqlite3-3.6.23.1.so.0.8.6");
                        libList.Add(tempFtpFile);
                        tempFtpFile = new FTPFile(FirmwareFolder("firmware") + @"", "startupmod.r100");
                        arcList.Add(tempFtpFile);

                        // Sizes the bar for this set: 50 + 2 libraries x 10 + 2 programs x 20 + 1
                        // archive x 20 = 130; the setter clamps any steps that go past the
                        // maximum.
                        progressBar1.Maximum = 50 + libList.Count * 10 + progList.Count * 20 + arcList.Count * 20;
                        // A failed update has shown its message; nothing is uploaded then.
                        if (!ForceDeviceUpdate_New(firmwarefilename, fpgafilename, kernelfilename, null, progList, libList, arcList))
                            return;
                        // Skips the time sync and the application restart below; the end of the
                        // export reboots the device instead.
                        updateRequested = true;
                    }
                }
                else if (BLShared.DeviceTypeConnected == BLShared.DeviceType.SDT270_mk2)
                {
                    // The same pattern for mk2, with its own threshold of 2010 and the
                    // firmware-mk2 folder; a boot loader file is always sent here, and a bitstream
                    // only when the FPGA version is below 69.
                    if (Convert.ToInt32(XMLDeviceInfo.p_kernelVersion) < 2010)
                    {
                        p_progress_text = "Force device update";
                        p_progress_value = 0;
                        string firmwarefilename = FirmwareFolder("firmware-mk2") + @"sdt270app.r20289";
                        // Null makes ForceDeviceUpdate_New skip the bitstream steps.
                        string fpgafilename = null;
                        if (Convert.ToInt32(XMLDeviceInfo.p_fpgaVersion) < 69)
                        {
                            fpgafilename = FirmwareFolder("firmware-mk2") + @"sdt270mk2.bit.rev69";
                        }
                        string kernelfilename = FirmwareFolder("firmware-mk2") + @"uImage.r2010";
                        string ubootfilename = FirmwareFolder("firmware-mk2") + @"u-boot.bin.rev15";
                        List<FTPFile> progList = new List<FTPFile>();
                        List<FTPFile> libList = new List<FTPFile>();
                        List<FTPFile> arcList = new List<FTPFile>();
                        FTPFile tempFtpFile;
                        tempFtpFile = new FTPFile(FirmwareFolder("firmware-mk2") + @"", "calibserver.rev1051");
                        progList.Add(tempFtpFile);
                        tempFtpFile = new FTPFile(FirmwareFolder("firmware-mk2") + @"", "updateserver.rev1051");
                        progList.Add(tempFtpFile);
                        tempFtpFile = new FTPFile(FirmwareFolder("firmware-mk2") + @"", "sdt270stop.rev2");
                        progList.Add(tempFtpFile);
                        tempFtpFile = new FTPFile(FirmwareFolder("firmware-mk2") + @"", "startup_virtualserver.r100");
                        arcList.Add(tempFtpFile);
                        // With no libraries this gives 60 + 0 + 3 programs x 20 + 1 archive x 20 =
                        // 140.
                        progressBar1.Maximum = 60 + libList.Count * 10 + progList.Count * 20 + arcList.Count * 20;
                        if (!ForceDeviceUpdate_New(firmwarefilename, fpgafilename, kernelfilename, ubootfilename, progList, libList, arcList))
                            return;
                        updateRequested = true;
                        // Sending a bitstream makes the end of the export power the device off
                        // rather than reboot it.
                        if (fpgafilename != null)
                        {
                            reboot = true;
                        }
                    }
                }

                #endregion Force update

                // Returns the bar to the 130 scale for the export steps, whatever maximum the
                // forced update set.
                progressBar1.Maximum = 130;
                p_progress_text = _ResManager.GetString("String41", BLShared.CurrentUICulture);
                p_progress_value = 10;

                // On false none of the steps below run and the window stays open.
                if (BL.Export() == true)
                {
                    // The device clock is set to the PC's time only for a plain export, not after
                    // a forced update.
                    if (!updateRequested && !reboot)
                    {
                        Log.Instance.LogMsg("Creating timeSyncForm.", Log.Level.Verbose);
                        TransferForm timeSyncForm = new TransferForm(txt_ImportIP.Text, false, null, null, null);
                        timeSyncForm.SetTimeDate(DateTime.Now);
                    }

                    p_progress_text = _ResManager.GetString("String42", BLShared.CurrentUICulture);
                    p_progress_value += 10;

                    TransferForm transferForm = new TransferForm(txt_ImportIP.Text, false,
                        new FileTransferEvent(sshCp_OnTransferStart), new FileTransferEvent(sshCp_OnTransferProgress), new FileTransferEvent(sshCp_OnTransferEnd));
                    // The remote database name depends on the model, so the type classified above
                    // decides it.
                    if (BLShared.DeviceTypeConnected == BLShared.DeviceType.SDT270_mk1)
                    {
                        transferForm.AddUploadScpFile(BL.SQLiteFileName, @"/home/predmain.db");
                    }
                    else if (BLShared.DeviceTypeConnected == BLShared.DeviceType.SDT270_mk2)
                    {
                        transferForm.AddUploadScpFile(BL.SQLiteFileName, @"/home/predmain_sdt270_mk2.db");
                    }
                    else
                    {
                        // An unknown model gets no database, so the upload has failed.
                        Log.Instance.LogMsg("No database upload for an unknown device, PCB issue " + XMLDeviceInfo.p_PCBIssue, Log.Level.Error);
                        MessageBox.Show(_ResManager.GetString("String43", BLShared.CurrentUICulture).Replace("\\n", "\n"));
                        Close();
                        return;
                    }
                    Log.Instance.LogMsg("Uploading " + BL.SQLiteFileName, Log.Level.Verbose);
                    // Uploads the database file that BL built; on failure the window closes.
                    transferForm.ShowDialog();
                    if (!transferForm.p_result)
                    {
                        Log.Instance.LogMsg("Error transferring database file to device at address " + txt_ImportIP.Text, Log.Level.Error);
                        MessageBox.Show(_ResManager.GetString("String43", BLShared.CurrentUICulture));
                        transferForm.ClearFiles();
                        Close();
                        return;
                    }
                    transferForm.ClearFiles();


                    // After a plain export the running application is stopped and started again;
                    // after a forced update the reboot or power-off at the end takes its place.
                    if (!updateRequested && !reboot)
                    {
                        TransferForm killForm = new TransferForm(txt_ImportIP.Text, false,
                            new FileTransferEvent(sshCp_OnTransferStart), new FileTransferEvent(sshCp_OnTransferProgress), new FileTransferEvent(sshCp_OnTransferEnd));
                        // This is the same stop step ForceDeviceUpdate_New uses before replacing
                        // the application.
                        killForm.AddProcessScp("sdt270app");
                        killForm.ShowDialog();
                        // A stop or start failure returns without closing the window, unlike the
                        // upload failures above.
                        if (!killForm.p_result)
                        {
                            Log.Instance.LogMsg("Error closing process, aborting update process.", Log.Level.Error);
                            killForm.ClearFiles();
                            string msg = _ResManager.GetString("z_msgCloseProcessError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                            string cap = _ResManager.GetString("z_capCloseProcessError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                            MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        Log.Instance.LogMsg("Stopped process.", Log.Level.Verbose);
                        killForm.ClearFiles();

                        TransferForm startupForm = new TransferForm(txt_ImportIP.Text, false,
                            new FileTransferEvent(sshCp_OnTransferStart), new FileTransferEvent(sshCp_OnTransferProgress), new FileTransferEvent(sshCp_OnTransferEnd));
                        startupForm.AddCommandScp("sdt270app", true);
                        startupForm.ShowDialog();
                        if (!startupForm.p_result)
                        {
                            Log.Instance.LogMsg("Error starting process, aborting update process.", Log.Level.Error);
                            startupForm.ClearFiles();
                            string msg = _ResManager.GetString("z_msgStartProcessError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                            string cap = _ResManager.GetString("z_capStartProcessError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                            MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        Log.Instance.LogMsg("Started process.", Log.Level.Verbose);
                        startupForm.ClearFiles();
                    }

                    // Only a custom address is stored, so the next window prefills it; a USB
                    // session leaves the stored address as it was.
                    if (!btn_USB.Checked)
                    {
                        Log.Instance.LogMsg("Transferring done, storing IP address to XML " + txt_ImportIP.Text, Log.Level.Error);
                        XMLDeviceConnection xmldeviceconnection = new XMLDeviceConnection();
                        xmldeviceconnection.StoreSDT270IP(txt_ImportIP.Text);
                    }
                    // The bar is filled before the cleanup and restart steps, so those last steps
                    // run with a full bar.
                    p_progress_text = _ResManager.GetString("String44", BLShared.CurrentUICulture);
                    p_progress_value = progressBar1.Maximum;

                    p_progress_text = _ResManager.GetString("String45", BLShared.CurrentUICulture);

                    TransferForm cleanupForm = new TransferForm(txt_ImportIP.Text, false,
                        new FileTransferEvent(sshCp_OnTransferStart), new FileTransferEvent(sshCp_OnTransferProgress), new FileTransferEvent(sshCp_OnTransferEnd));
                    // Deletes the .wav files in /home on the device through a shell command; the
                    // log line below is written before the dialog runs the command.
                    cleanupForm.AddSystemCommandScp("rm -rf /home/*.wav", false);
                    Log.Instance.LogMsg("Cleaned up wave files.", Log.Level.Verbose);
                    cleanupForm.ShowDialog();
                    if (!cleanupForm.p_result)
                    {
                        Log.Instance.LogMsg("Error cleaning wav files.", Log.Level.Error);
                        MessageBox.Show(_ResManager.GetString("z_msgCleaningwavError", BLShared.CurrentUICulture));
                        cleanupForm.ClearFiles();
                        Close();
                        return;
                    }
                    cleanupForm.ClearFiles();

                    // Three endings: a plain export shows BL's statistics, a forced update without
                    // a bitstream reboots, and one with the mk2 bitstream powers the device off.
                    if (updateRequested)
                    {
                        if (!reboot)
                        {
                            Log.Instance.LogMsg("Restarting the SDT270.", Log.Level.Verbose);
                            p_subProgress_text = "SDT270 is rebooting.";

                            TransferForm rebootForm = new TransferForm(txt_ImportIP.Text, false,
                                new FileTransferEvent(sshCp_OnTransferStart), new FileTransferEvent(sshCp_OnTransferProgress), new FileTransferEvent(sshCp_OnTransferEnd));
                            rebootForm.AddSystemCommandScp(@"/sbin/reboot", false);
                            rebootForm.ShowDialog();
                            if (!rebootForm.p_result)
                            {
                                Log.Instance.LogMsg("Error restarting the device, aborting process.", Log.Level.Error);
                                rebootForm.ClearFiles();
                                string msg = _ResManager.GetString("z_msgRestartError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                                string cap = _ResManager.GetString("z_capRestartError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                                MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            Log.Instance.LogMsg("SDT270 restarted", Log.Level.Verbose);
                            rebootForm.ClearFiles();
                            string msg2 = _ResManager.GetString("z_msgUpdateCompletedRestart", BLShared.CurrentUICulture).Replace("\\n", "\n");
                            string cap2 = _ResManager.GetString("z_capUpdateCompletedRestart", BLShared.CurrentUICulture).Replace("\\n", "\n");
                            MessageBox.Show(msg2, cap2, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else
                        {
                            Log.Instance.LogMsg("Shutting down the SDT270.", Log.Level.Verbose);
                            p_subProgress_text = "SDT270 is shutting down.";

                            TransferForm shutdownForm = new TransferForm(txt_ImportIP.Text, false,
                                new FileTransferEvent(sshCp_OnTransferStart), new FileTransferEvent(sshCp_OnTransferProgress), new FileTransferEvent(sshCp_OnTransferEnd));
                            shutdownForm.AddSystemCommandScp(@"/sbin/poweroff", false);
                            shutdownForm.ShowDialog();
                            if (!shutdownForm.p_result)
                            {
                                Log.Instance.LogMsg("Error shutting down the device, aborting process.", Log.Level.Error);
                                shutdownForm.ClearFiles();
                                string msg = _ResManager.GetString("z_msgShuttingDownError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                                string cap = _ResManager.GetString("z_capShuttingDownError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                                MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            Log.Instance.LogMsg("SDT270 is shut down", Log.Level.Verbose);
                            shutdownForm.ClearFiles();
                            string msg2 = _ResManager.GetString("z_msgUpdateCompletedPowerOff", BLShared.CurrentUICulture).Replace("\\n", "\n");
                            string cap2 = _ResManager.GetString("z_capUpdateCompletedPowerOff", BLShared.CurrentUICulture).Replace("\\n", "\n");
                            MessageBox.Show(msg2, cap2, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                    else
                    {
                        // BL.Statistics is appended to the localized message after its line breaks
                        // are converted.
                        p_progress_text = _ResManager.GetString("String46", BLShared.CurrentUICulture);
                        MessageBox.Show(_ResManager.GetString("String47", BLShared.CurrentUICulture).Replace("\\n", "\n") + BL.Statistics, _ResManager.GetString("String48", BLShared.CurrentUICulture), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    // Reached only after the chosen ending succeeded; a failed reboot or power-off
                    // returns and leaves the window open.
                    Close();
                }
            }
            catch (Exception ex)
            {
                // Catches whatever the steps above don't handle, such as OverflowException from an
                // address part above 255 or FormatException from a version field; the window stays
                // open.
                Log.Instance.LogMsg("Upload error: " + ex.Message, Log.Level.Error);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Start button, also reached through Enter. In firmware mode it starts UpdateFirmware at
        /// once; otherwise the export runs only after the user confirms with OK.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (m_FirmwareUpdate)
            {
                UpdateFirmware();
                return;
            }
            if (MessageBox.Show(_ResManager.GetString("z_msgTransferFromPcToDevice", BLShared.CurrentUICulture).Replace("\\n", "\n"), _ResManager.GetString("z_txtTransferFromPcToDevice", BLShared.CurrentUICulture), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                Export();
        }

        /// <summary>
        /// Cancel button; closes without touching the device.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Empties both labels when the window opens, so they show nothing until a step sets a
        /// text.
        /// </summary>
        private void OnLoad_frmExport(object sender, EventArgs e)
        {
            lbl_progress.Text = String.Empty;
            lbl_SubProgress.Text = String.Empty;
        }

        /// <summary>
        /// Callback for the business logic; it goes through the property so the clamp applies.
        /// </summary>
        public void ProgressValue(int value)
        {
            p_progress_value = value;
        }

        public void ProgressString(String value)
        {
            p_progress_text = value;
        }

        /// <summary>
        /// Every write moves progressBar1, so writes must happen on the UI thread; the steps add to
        /// it with += and so build on the clamped value.
        /// </summary>
        public int p_progress_value
        {
            get { return m_progress_value; }
            set
            {
                m_progress_value = value;
                // Values above the bar's maximum are cut to it and logged; for example a maximum
                // of 130 and a write of 140 leave 130. Callers must not pass a negative value,
                // since ProgressBar.Value throws ArgumentOutOfRangeException below its minimum of
                // 0.
                if (m_progress_value > progressBar1.Maximum)
                {
                    m_progress_value = progressBar1.Maximum;
                    Log.Instance.LogMsg("Progress bar going higher than maximum: " + m_progress_value,Log.Level.Warning);
                }
                progressBar1.Value = m_progress_value;
            }
        }

        /// <summary>
        /// Setting the text updates the label and pumps pending window messages, so it repaints
        /// between blocking steps; this also lets input such as clicks be handled while the
        /// sequence runs.
        /// </summary>
        public string p_progress_text
        {
            get { return m_progress_text; }
            set
            {
                m_progress_text = value;
                lbl_progress.Text = value;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Same pattern for the sub-progress label; its current value is also the text
        /// SetSubProgressText reuses when a transfer starts.
        /// </summary>
        public string p_subProgress_text
        {
            get { return m_subProgress_text; }
            set
            {
                m_subProgress_text = value;
                lbl_SubProgress.Text = value;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// At the start of a transfer the sub-progress text is kept and the file's total byte count
        /// becomes the sub-bar's maximum, so the following progress calls can pass byte counts
        /// directly.
        /// </summary>
        public void sshCp_OnTransferStart(string src, string dst, int transferredBytes, int totalBytes, string message)
        {
            this.SetSubProgressText(p_subProgress_text, totalBytes);
        }

        /// <summary>
        /// SetSubProgressValue ignores byte counts above the maximum set at the start.
        /// </summary>
        public void sshCp_OnTransferProgress(string src, string dst, int transferredBytes, int totalBytes, string message)
        {
            this.SetSubProgressValue(transferredBytes);
        }

        /// <summary>
        /// Shows the byte count reported at the end of the transfer.
        /// </summary>
        public void sshCp_OnTransferEnd(string src, string dst, int transferredBytes, int totalBytes, string message)
        {
            this.SetSubProgressValue(transferredBytes);
        }

        /// <summary>
        /// Signature used to call SetSubProgressText again through Control.Invoke.
        /// </summary>
        delegate void SetSubProgressTextCallback(string text, int maxValue);

        /// <summary>
        /// Callable from any thread: when the caller is not on the thread that owns the controls,
        /// the method runs itself again there through Invoke and waits. On the owning thread it
        /// makes the label and bar visible and sets the text and maximum, pumping messages before
        /// and after.
        /// </summary>
        public void SetSubProgressText(string text, int maxvalue)
        {
            if (this.progressBar2.InvokeRequired)
            {
                SetSubProgressTextCallback d = new SetSubProgressTextCallback(SetSubProgressText);
                this.progressBar2.Invoke(d, new object[] { text, maxvalue });
            }
            else
            {
                if (this.lbl_SubProgress.InvokeRequired)
                {
                    SetSubProgressTextCallback d = new SetSubProgressTextCallback(SetSubProgressText);
                    this.lbl_SubProgress.Invoke(d, new object[] { text, maxvalue });
                }
                else
                {
                    this.lbl_SubProgress.Visible = true;
                    this.progressBar2.Visible = true;
                    Application.DoEvents();
                    this.lbl_SubProgress.Text = text;
                    // If the new maximum is below the bar's current value, the ProgressBar lowers
                    // its value to match.
                    this.progressBar2.Maximum = maxvalue;
                    Application.DoEvents();
                }
            }
        }

        delegate void SetSubProgressValueCallback(int value);

        /// <summary>
        /// Values above the current maximum are dropped rather than clamped; for example with a
        /// maximum of 1000, a value of 1200 leaves the bar where it was. The check reads the
        /// maximum before any marshalling, and the write then goes to the owning thread through
        /// Invoke when needed. A negative value passes the check and makes the Value setter throw.
        /// </summary>
        public void SetSubProgressValue(int value)
        {
            if (value <= this.progressBar2.Maximum)
            {
                if (this.progressBar2.InvokeRequired)
                {
                    SetSubProgressValueCallback d = new SetSubProgressValueCallback(SetSubProgressValue);
                    this.progressBar2.Invoke(d, new object[] { value });
                }
                else
                {
                    this.progressBar2.Value = value;
                }
            }
        }

        /// <summary>
        /// Resets the sub-progress label and bar but leaves both visible; unlike the two methods
        /// above it does not marshal, so it must be called on the UI thread.
        /// </summary>
        public void HideSubProgressbar()
        {
            this.lbl_SubProgress.Text = "";
            this.progressBar2.Value = 0;
            Application.DoEvents();
        }

        #region Keyevent

        /// <summary>
        /// KeyPreview lets the form see keys before the focused control. Any exception, including
        /// one from a whole export started with Enter, is rethrown as SDTException carrying the
        /// form and method name.
        /// </summary>
        private void frmExport_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Escape)
                {
                    Close();
                }
                else if (e.KeyCode == Keys.Enter)
                {
                    // Enter does what the start button does.
                    button1_Click(sender, EventArgs.Empty);
                }
            }
            catch (System.Exception ex)
            {
                throw new SDTException(ex.Message, "frmExport", "frmExport_KeyDown(object sender, KeyEventArgs e)");
            }
        }

        #endregion

        /// <summary>
        /// The address box is editable only while Custom is checked; since the two radio buttons
        /// share a group, this single event covers both directions.
        /// </summary>
        private void btn_Custom_CheckedChanged(object sender, EventArgs e)
        {
            if (btn_Custom.Checked == true)
                txt_ImportIP.Enabled = true;
            else
                txt_ImportIP.Enabled = false;
        }

        #region ForceUpdate
        /// <summary>
        /// Installs an update through one reused TransferForm, queuing one task per dialog and
        /// clearing it after each step. The order is archives, libraries and programs, then kernel,
        /// bitstream, boot loader and firmware; the three lists are installed only when a kernel is
        /// given. Images are uploaded under a .update name and copied onto the real name only after
        /// the upload succeeded. Each finished step adds 10 to the overall bar. The first failure
        /// shows a localized message and returns false; true means every requested step worked.
        /// </summary>
        private bool ForceDeviceUpdate_New(String firmwareFileName, String fpgaFileName, String kernelFileName, String ubootFileName, List<FTPFile> progList, List<FTPFile> libList, List<FTPFile> tarImagesList)
        {
            TransferForm transferForm = null;
            try
            {
                // A null file name skips that part; the three lists must not be null when a kernel
                // is given, because their Count is read then.
                String firmware = firmwareFileName;
                String fpga = fpgaFileName;
                String kernel = kernelFileName;
                String uboot = ubootFileName;
                // One form serves every step, and the sshCp_ handlers move the sub-progress bar
                // for each transfer.
                transferForm = new TransferForm(txt_ImportIP.Text, false,
                    new FileTransferEvent(sshCp_OnTransferStart), new FileTransferEvent(sshCp_OnTransferProgress), new FileTransferEvent(sshCp_OnTransferEnd));
                if (kernel != null)
                {
                    if (tarImagesList.Count > 0)
                    {
                        // Each archive is uploaded to /home and then run there as a command, for
                        // example /home/startupmod.r100, adding 10 after each of the two steps.
                        for (int i = 0; i < tarImagesList.Count; i++)
                        {
                            String filename = (tarImagesList[i] as FTPFile).p_fileName;
                            String filepath = (tarImagesList[i] as FTPFile).p_filePath;
                            Log.Instance.LogMsg(String.Format("Updating archive {0}", filename), Log.Level.Verbose);
                            p_subProgress_text = String.Format("Uploading archive {0}", filename);
                            transferForm.AddUploadScpFile(filepath + filename, "/home/" + filename);
                            transferForm.ShowDialog();
                            if (!transferForm.p_result)
                            {
                                Log.Instance.LogMsg(String.Format("Error uploading archive {0}", filename), Log.Level.Error);
                                transferForm.ClearFiles();
                                string msg = _ResManager.GetString("String66", BLShared.CurrentUICulture).Replace("\\n", "\n");
                                string cap = _ResManager.GetString("z_capUPProgramError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                                MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            Log.Instance.LogMsg(String.Format("Uploaded archive {0}.", filename), Log.Level.Verbose);
                            transferForm.ClearFiles();

                            p_progress_value += 10;

                            Log.Instance.LogMsg(String.Format("Installing archive {0}", filename), Log.Level.Verbose);
                            p_subProgress_text = String.Format("Installing archive {0}", filename);
                            transferForm.AddSystemCommandScp("/home/" + filename, false);
                            transferForm.ShowDialog();
                            if (!transferForm.p_result)
                            {
                                Log.Instance.LogMsg(String.Format("Error installing archive {0}", filename), Log.Level.Error);
                                transferForm.ClearFiles();
                                string msg = _ResManager.GetString("String67", BLShared.CurrentUICulture).Replace("\\n", "\n");
                                string cap = _ResManager.GetString("z_capUPProgramError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                                MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            Log.Instance.LogMsg(filename + " installed.", Log.Level.Verbose);
                            transferForm.ClearFiles();
                            p_progress_value += 10;
                        }
                    }
                }
                if (kernel != null)
                {
                    if (libList.Count > 0)
                    {
                        for (int i = 0; i < libList.Count; i++)
                        {
                            String filename = (libList[i] as FTPFile).p_fileName;
                            String filepath = (libList[i] as FTPFile).p_filePath;
                            Log.Instance.LogMsg(String.Format("Updating lib {0}", filename), Log.Level.Verbose);
                            p_subProgress_text = String.Format("Uploading lib {0}", filename);
                            // Libraries keep their full file name under /lib, for example
                            // /lib/libsqlite3-3.6.23.1.so.0; each adds one step of 10.
                            transferForm.AddUploadScpFile(filepath + filename, "/lib/" + filename);
                            transferForm.ShowDialog();
                            if (!transferForm.p_result)
                            {
                                Log.Instance.LogMsg(String.Format("Error uploading lib {0}", filename), Log.Level.Error);
                                transferForm.ClearFiles();
                                string msg = _ResManager.GetString("z_msgUPLibError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                                string cap = _ResManager.GetString("z_capUPLibError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                                MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            Log.Instance.LogMsg(String.Format("Uploaded lib {0}.", filename), Log.Level.Verbose);
                            transferForm.ClearFiles();
                            p_progress_value += 10;
                        }
                    }
                }
                if (kernel != null)
                {
                    if (progList.Count > 0)
                    {
                        for (int i = 0; i < progList.Count; i++)
                        {
                            String program;
                            String filename = (progList[i] as FTPFile).p_fileName;
                            // The program name drops the last dot and what follows, so
                            // updateserver.r906 becomes updateserver, which is both the process
                            // stopped and the file name written under /sbin. A name without a dot
                            // is used whole.
                            int dotoffset = filename.LastIndexOf('.');
                            if (dotoffset >= 0)
                                program = filename.Remove(dotoffset);
                            else
                                program = filename;
                            String filepath = (progList[i] as FTPFile).p_filePath;
                            Log.Instance.LogMsg(String.Format("Updating program {0}", program), Log.Level.Verbose);
                            p_subProgress_text = String.Format("Stopping process {0}", program);
                            // The running program is stopped before its file is replaced; each
                            // program adds 10 for the stop and 10 for the upload.
                            transferForm.AddProcessScp(program);
                            transferForm.ShowDialog();
                            if (!transferForm.p_result)
                            {
                                Log.Instance.LogMsg("Error closing process, aborting update process.", Log.Level.Error);
                                transferForm.ClearFiles();
                                string msg = _ResManager.GetString("z_msgCloseProcessError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                                string cap = _ResManager.GetString("z_capCloseProcessError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                                MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            Log.Instance.LogMsg("Stopped process.", Log.Level.Verbose);
                            transferForm.ClearFiles();
                            p_progress_value += 10;
                            p_subProgress_text = String.Format("Uploading program {0}", program);
                            transferForm.AddUploadScpFile(filepath + filename, "/sbin/" + program);
                            transferForm.ShowDialog();
                            if (!transferForm.p_result)
                            {
                                Log.Instance.LogMsg(String.Format("Error uploading program {0}", program), Log.Level.Error);
                                transferForm.ClearFiles();
                                string msg = _ResManager.GetString("z_msgUPProgramError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                                string cap = _ResManager.GetString("z_capUPProgramError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                                MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            Log.Instance.LogMsg(String.Format("Uploaded program {0}.", filename), Log.Level.Verbose);
                            transferForm.ClearFiles();
                            p_progress_value += 10;
                        }
                    }
                }
                if (kernel != null)
                {
                    Log.Instance.LogMsg("Updating kernel.", Log.Level.Verbose);
                    p_subProgress_text = "Uploading kernel.";
                    // The kernel goes to a .update file first, and only after that upload
                    // succeeded is it copied onto /uboot/uImage.
                    transferForm.AddUploadScpFile(kernel, "/uboot/uImage.update");
                    transferForm.ShowDialog();
                    if (!transferForm.p_result)
                    {
                        Log.Instance.LogMsg("Error uploading kernel, aborting update process.", Log.Level.Error);
                        transferForm.ClearFiles();
                        string msg = _ResManager.GetString("z_msgUPKernelError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        string cap = _ResManager.GetString("z_capUPKernelError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    Log.Instance.LogMsg("Copying kernel.", Log.Level.Verbose);
                    transferForm.ClearFiles();
                    p_progress_value += 10;
                    p_subProgress_text = "Copying kernel.";
                    transferForm.AddCopyScpTask("/uboot/uImage.update", "/uboot/uImage");
                    transferForm.ShowDialog();
                    if (!transferForm.p_result)
                    {
                        Log.Instance.LogMsg("Error copying kernel, aborting update process.", Log.Level.Error);
                        transferForm.ClearFiles();
                        string msg = _ResManager.GetString("z_msgCPKernelError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        string cap = _ResManager.GetString("z_capCPKernelError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    Log.Instance.LogMsg("Copied kernel.", Log.Level.Verbose);
                    transferForm.ClearFiles();
                    p_progress_value += 10;
                }
                if (fpga != null)
                {
                    Log.Instance.LogMsg("Updating bitstream.", Log.Level.Verbose);
                    p_subProgress_text = "Uploading FPGA bitstream.";
                    // The bitstream's remote name depends on the shared device type set by the
                    // caller; for an unknown type no file is queued before the dialog is shown.
                    if (BLShared.DeviceTypeConnected == BLShared.DeviceType.SDT270_mk1)
                    {
                        transferForm.AddUploadScpFile(fpga, "/uboot/sdt270.bit.update");
                    }
                    else if (BLShared.DeviceTypeConnected == BLShared.DeviceType.SDT270_mk2)
                    {
                        transferForm.AddUploadScpFile(fpga, "/uboot/sdt270mk2.bit.new.update");
                    }
                    transferForm.ShowDialog();
                    if (!transferForm.p_result)
                    {
                        Log.Instance.LogMsg("Error uploading bitstream, aborting update process.", Log.Level.Error);
                        transferForm.ClearFiles();
                        string msg = _ResManager.GetString("z_msgUPBitstreamError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        string cap = _ResManager.GetString("z_capUPBitstreamError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    Log.Instance.LogMsg("Uploaded FPGA bitstream.", Log.Level.Verbose);
                    transferForm.ClearFiles();
                    p_progress_value += 10;
                    p_subProgress_text = "Copying bitstream.";
                    if (BLShared.DeviceTypeConnected == BLShared.DeviceType.SDT270_mk1)
                    {
                        transferForm.AddCopyScpTask(@"/uboot/sdt270.bit.update", @"/uboot/sdt270.bit");
                    }
                    else if (BLShared.DeviceTypeConnected == BLShared.DeviceType.SDT270_mk2)
                    {
                        transferForm.AddCopyScpTask(@"/uboot/sdt270mk2.bit.new.update", @"/uboot/sdt270mk2.bit.new");
                        
                    }
                    transferForm.ShowDialog();
                    if (!transferForm.p_result)
                    {
                        Log.Instance.LogMsg("Error copying bitstream, aborting update process.", Log.Level.Error);
                        transferForm.ClearFiles();
                        string msg = _ResManager.GetString("z_msgCPBitstreamError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        string cap = _ResManager.GetString("z_capCPBitstreamError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    Log.Instance.LogMsg("Copied bitstream.", Log.Level.Verbose);
                    transferForm.ClearFiles();
                    p_progress_value += 10;
                }
                if (uboot != null)
                {
                    Log.Instance.LogMsg("Updating boot loader.", Log.Level.Verbose);
                    p_subProgress_text = "Uploading boot loader.";
                    // The boot loader follows the same upload-then-copy pattern, ending as
                    // u-boot.bin.new.
                    transferForm.AddUploadScpFile(uboot, @"/uboot/u-boot.bin.new.update");
                    transferForm.ShowDialog();
                    if (!transferForm.p_result)
                    {
                        Log.Instance.LogMsg("Error uploading uboot, aborting update process.", Log.Level.Error);
                        transferForm.ClearFiles();
                        string msg = _ResManager.GetString("z_msgUPUbootError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        string cap = _ResManager.GetString("z_capUPUbootError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    Log.Instance.LogMsg("Copying uboot.", Log.Level.Verbose);
                    transferForm.ClearFiles();
                    p_progress_value += 10;
                    p_subProgress_text = "Copying boot loader.";
                    transferForm.AddCopyScpTask(@"/uboot/u-boot.bin.new.update", @"/uboot/u-boot.bin.new");
                    transferForm.ShowDialog();
                    if (!transferForm.p_result)
                    {
                        Log.Instance.LogMsg("Error copying boot loader, aborting update process.", Log.Level.Error);
                        transferForm.ClearFiles();
                        string msg = _ResManager.GetString("z_msgCPUbootError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        string cap = _ResManager.GetString("z_capCPUbootError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    Log.Instance.LogMsg("Copied uboot.", Log.Level.Verbose);
                    transferForm.ClearFiles();
                    p_progress_value += 10;
                }
                if (firmware != null)
                {
                    Log.Instance.LogMsg("Updating firmware.", Log.Level.Verbose);
                    p_subProgress_text = "Uploading firmware.";
                    // The new firmware is uploaded while the old program still runs; the program
                    // is stopped only after the new file has arrived and is then copied over
                    // /sbin/sdt270app.
                    transferForm.AddUploadScpFile(firmware, @"/sbin/sdt270app.update");
                    transferForm.ShowDialog();
                    if (!transferForm.p_result)
                    {
                        Log.Instance.LogMsg("Error uploading firmware, aborting update process.", Log.Level.Error);
                        transferForm.ClearFiles();
                        string msg = _ResManager.GetString("z_msgUPFirmwareError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        string cap = _ResManager.GetString("z_capUPFirmwareError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    Log.Instance.LogMsg("Uploaded firmware.", Log.Level.Verbose);
                    transferForm.ClearFiles();
                    p_progress_value += 10;
                    p_subProgress_text = "Stopping process.";
                    transferForm.AddProcessScp("sdt270app");
                    transferForm.ShowDialog();
                    if (!transferForm.p_result)
                    {
                        Log.Instance.LogMsg("Error closing process, aborting update process.", Log.Level.Error);
                        transferForm.ClearFiles();
                        string msg = _ResManager.GetString("z_msgCloseProcessError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        string cap = _ResManager.GetString("z_capCloseProcessError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    Log.Instance.LogMsg("Stopped process.", Log.Level.Verbose);
                    transferForm.ClearFiles();
                    p_progress_value += 10;
                    p_subProgress_text = "Copying firmware.";
                    transferForm.AddCopyScpTask(@"/sbin/sdt270app.update", @"/sbin/sdt270app");
                    transferForm.ShowDialog();
                    if (!transferForm.p_result)
                    {
                        Log.Instance.LogMsg("Error copying firmware, aborting update process.", Log.Level.Error);
                        transferForm.ClearFiles();
                        string msg = _ResManager.GetString("z_msgCPFirmwareError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        string cap = _ResManager.GetString("z_capCPFirmwareError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                        MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    Log.Instance.LogMsg("Copied firmware.", Log.Level.Verbose);
                    transferForm.ClearFiles();
                    p_progress_value += 10;
                    
                    // The application is restarted here only for a firmware-only update; when a
                    // kernel, bitstream or boot loader was also sent, the caller reboots or powers
                    // off the device instead.
                    if (kernel == null && fpga == null && uboot == null)
                    {
                        p_subProgress_text = "Starting process.";
                        transferForm.AddCommandScp("sdt270app", true);
                        transferForm.ShowDialog();
                        if (!transferForm.p_result)
                        {
                            Log.Instance.LogMsg("Error starting process, aborting update process.", Log.Level.Error);
                            transferForm.ClearFiles();
                            string msg = _ResManager.GetString("z_msgStartProcessError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                            string cap = _ResManager.GetString("z_capStartProcessError", BLShared.CurrentUICulture).Replace("\\n", "\n");
                            MessageBox.Show(msg, cap, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                        Log.Instance.LogMsg("Started process.", Log.Level.Verbose);
                        transferForm.ClearFiles();
                        p_progress_value += 10;
                    }
                }
                p_subProgress_text = "Update completed.";
                Log.Instance.LogMsg("Update completed.",Log.Level.Verbose);
                return true;
            }
            catch (Exception ex)
            {
                // An exception ends the update like any other failure: the form's tasks are
                // cleared if it was created, the message is shown and false is returned.
                p_subProgress_text = "Error during the update process.";
                Log.Instance.LogMsg("Error during the update process: " + ex.Message, Log.Level.Verbose);
                if (transferForm != null)
                {
                    transferForm.ClearFiles();
                }
                MessageBox.Show(ex.Message);
                return false;
            }

        }

        /// <summary>
        /// The folder of the bundled update files (Resources/firmware or firmware-mk2 beside the
        /// program), with a trailing separator.
        /// </summary>
        private static string FirmwareFolder(string Name)
        {
            // For example, a program started from C:\App gives C:\App\Resources\firmware-mk2\,
            // with the separator added after the combine.
            return Path.Combine(Path.Combine(Application.StartupPath, "Resources"), Name) + Path.DirectorySeparatorChar;
        }
        #endregion ForceUpdate

    }
}
