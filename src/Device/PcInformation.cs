/*
 * Holds one record of version numbers, a serial number and an upload time as plain get/set
 * properties over private fields, with no validation or behaviour of its own.
 */
using System;

namespace UltraWave_Suite.Device
{
    public class PcInformation
    {
        #region Private Fields
        /// <summary>
        /// Each numeric field starts as null, so a value that was never set can be told apart from
        /// a real zero.
        /// </summary>
        private int? _PcInfoID             = null;
        private int? _MajorVersion         = null;
        private int? _MinorVersion         = null;
        private int? _SQLiteVersion        = null;
        private int? _Spare                = null;
        private int? _SerialNumber         = null;
        /// <summary>
        /// Not nullable, so an unset upload time reads as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _UploadDate       = DateTime.MinValue;
        #endregion

        #region Public Fields
        public int? PcInfoID
        {
            get { return _PcInfoID; }
            set { _PcInfoID = value; }
        }

        public int? MajorVersion
        {
            get { return _MajorVersion; }
            set { _MajorVersion = value; }
        }
        public int? MinorVersion
        {
            get { return _MinorVersion; }
            set { _MinorVersion = value; }
        }
        public int? SQLiteVersion
        {
            get { return _SQLiteVersion; }
            set { _SQLiteVersion = value; }
        }
        public int? Spare
        {
            get { return _Spare; }
            set { _Spare = value; }
        }
        public int? SerialNumber
        {
            get { return _SerialNumber; }
            set { _SerialNumber = value; }
        }

        /// <summary>
        /// The setter stores any DateTime as given, with no range check.
        /// </summary>
        public DateTime UploadDate
        {
            get { return _UploadDate; }
            set { _UploadDate = value; }
        }

      
        #endregion
    }
}
