using System;

namespace UltraWave_Suite.Base_Classes.LinqExtensions
{
    public static class NullableExtensions
    {
        /// <summary>
        /// The value in the given format, or an empty string when there is none.
        /// </summary>
        public static string ToStringOrDefault(this DateTime? Value, string Format, IFormatProvider Provider)
        {
            return Value.HasValue ? Value.Value.ToString(Format, Provider) : string.Empty;
        }
    }
}
