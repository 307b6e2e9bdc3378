using System;

namespace UltraWave_Suite.Exceptions
{
    /// <summary>
    /// A value typed by the user that can't be read, e.g. a device address.
    /// </summary>
    public class ParseException : Exception
    {
        public ParseException(string message) : base(message)
        {
        }
    }
}
