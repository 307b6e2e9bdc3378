using System;
using System.Data;

namespace UltraWave_Suite.DataReaderExtensions
{
    public static class DataRecordExtensions
    {
        /// <summary>
        /// True when the reader's row has a column of that name (case ignored).
        /// </summary>
        public static bool HasColumn(this IDataRecord Reader, string ColumnName)
        {
            for (int i = 0; i < Reader.FieldCount; i++)
            {
                if (string.Equals(Reader.GetName(i), ColumnName, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }
    }
}
