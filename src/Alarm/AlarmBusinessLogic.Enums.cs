/*
 * Enumerations for alarm definitions; AlarmDataAccess stores each one in the tables as the
 * member's number, so the order and values of the members fix what the stored rows mean.
 */
namespace UltraWave_Suite.Alarm
{
    public partial class AlarmBusinessLogic
    {
        #region - Enums -

        public enum AlarmModes
        {
            Absolute,
            Safe,
            Relative
        }

        public enum AlarmLevels
        {
            /// <summary>
            /// These numbers are the level_id values of tbl_mast_alarmlevels; CreateDatabaseObjects
            /// inserts one row for each member.
            /// </summary>
            Normal = 2,
            Alert = 3,
            Warning = 4,
            Danger = 5
        }

        public enum RelativeLevelTypes
        {
            GrowingUp,
            GrowingDown
        }

        public enum AlarmUIModes
        {
            NewAlarm,
            EditAlarm,
            AttachAlarm,
            AttachWithNew
        }

        /// <summary>
        /// Stored in is_refvalue as 0, 1 or 2; the aliases below share 0, so they store and read
        /// back as PreviousValue.
        /// </summary>
        public enum RelativeModes
        {
            PreviousValue,
            ReferenceValue,
            StartingValue,
            // Other names the callers use for PreviousValue.
            OneBeforeLastValue = PreviousValue,
            OneBeforeLastMeasurement = PreviousValue,
            RecentValue = PreviousValue
        }

        public enum ValidOn
        {
            One,
            Five,
            Ten,
            All
        }

        public enum FieldsOnTrigger
        {
            USRMS,
            USMaxRMS,
            USCrestFactor,
            Value,
            USPeak,
            //Direct transmission alarm
            Dry,
            RelativeHumidity,
            //Accelerometers alarm
            RMSAcceleration,
            PeakAcceleration,
            CrestFactorAcceleration,
            RMSSpeed,
            Temperature,
            RPM,
            MFL
        }
        #endregion
    }
}
