using System;
using System.Collections.Generic;
using System.IO;
using UltraWave_Suite.Base_Classes;
using UltraWave_Suite.Base_Classes.XML;

namespace UltraWave_Suite.Device
{
    /// <summary>
    /// The transfer between the PC's current tree and the handheld's database file
    /// (Documents/SDT/UAS/Data/predmain.db under the public folder). Export builds the file from
    /// the tree for the upload; Import reads a file downloaded from the device into the PC
    /// database. Progress is reported through the delegate properties.
    /// </summary>
    public class DeviceBusinessLogic
    {
        public enum Modes
        {
            Export,
            Import
        }

        private readonly Modes _Mode;
        private readonly DeviceDataAccess _DataAccess;

        public static string DataFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(XMLDeviceInfo.DeviceInfoFile), "Data"); }
        }

        /// <summary>
        /// An export starts a new, empty file; an import opens the file that is there.
        /// </summary>
        public DeviceBusinessLogic(Modes Mode, string DeviceAddress)
        {
            try
            {
                _Mode = Mode;
                Directory.CreateDirectory(DataFolder);
                if (Mode == Modes.Export && File.Exists(SQLiteFileName))
                {
                    File.Delete(SQLiteFileName);
                }
                _DataAccess = new DeviceDataAccess("Data Source=" + SQLiteFileName, Path.Combine(DataFolder, "WaveFiles"), DataFolder, DeviceAddress);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "DeviceBusinessLogic", "DeviceBusinessLogic(Modes Mode, string DeviceAddress)");
            }
        }

        public string SQLiteFileName
        {
            get { return Path.Combine(DataFolder, "predmain.db"); }
        }

        /// <summary>
        /// The counts of the last transfer, as text.
        /// </summary>
        public string Statistics
        {
            get { return _DataAccess.Statistics; }
        }

        /// <summary>
        /// The PC points that received data in the last import.
        /// </summary>
        public List<string> CategoryIDs
        {
            get { return _DataAccess.CategoryIDs; }
        }

        public bool ErrorsWarningsOccured
        {
            get { return _DataAccess.ErrorsWarningsOccured; }
        }

        /// <summary>
        /// Creates the device's tables in the file and fills them from the current tree.
        /// </summary>
        public bool Export()
        {
            if (_Mode != Modes.Export)
                throw new SDTException("Not in export mode.", "DeviceBusinessLogic", "Export()");
            return _DataAccess.CreateExportObjects() && _DataAccess.ExportData();
        }

        /// <summary>
        /// Brings the file's measurements, tree changes, operators, greases and survey lists into
        /// the current tree of the PC database.
        /// </summary>
        public bool Import()
        {
            if (_Mode != Modes.Import)
                throw new SDTException("Not in import mode.", "DeviceBusinessLogic", "Import()");
            return _DataAccess.ImportData();
        }

        #region Progress delegates

        public ProgressValueDelegate p_ProgressValueDelegate
        {
            get { return _DataAccess.p_ProgressValueDelegate; }
            set { _DataAccess.p_ProgressValueDelegate = value; }
        }

        public ProgressStringDelegate p_ProgressStringDelegate
        {
            get { return _DataAccess.p_ProgressStringDelegate; }
            set { _DataAccess.p_ProgressStringDelegate = value; }
        }

        public HideSubProgressDelegate p_HideSubProgressDelegate
        {
            get { return _DataAccess.p_HideSubProgressDelegate; }
            set { _DataAccess.p_HideSubProgressDelegate = value; }
        }

        public SubProgressStringDelegate p_SubProgressStringDelegate
        {
            get { return _DataAccess.p_SubProgressStringDelegate; }
            set { _DataAccess.p_SubProgressStringDelegate = value; }
        }

        public SubProgressValueDelegate p_SubProgressValueDelegate
        {
            get { return _DataAccess.p_SubProgressValueDelegate; }
            set { _DataAccess.p_SubProgressValueDelegate = value; }
        }

        #endregion
    }
}
