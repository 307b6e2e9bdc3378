/*
 * Returns the current local time as text by dropping everything up to the first space of
 * DateTime.Now.ToString().
 */
using System;

namespace UltraWave_Suite.Base_Classes.License
{
    class clsTime
    {
        //converts to #:##
        public string GetTimeString()
        {
            string strtemp = DateTime.Now.ToString();
            // When the formatted string contains no space, IndexOf returns -1 and Substring(0)
            // returns the whole string.
            int intcolon = strtemp.IndexOf(" ");
            return strtemp.Substring(intcolon + 1);
        }
    }
}
