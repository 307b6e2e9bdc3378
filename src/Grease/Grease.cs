/*
 * Holds one row of tbl_mast_grease, filled from a reader's current row or set by hand, and prints
 * its id and type on one line.
 */
#region Using Directives

using System;
using System.Data;

#endregion

namespace UltraWave_Suite.Grease
{
    /// <summary>
    /// A grease type of tbl_mast_grease (grease_id, grease_type, grease_order).
    /// </summary>
    public class Grease
    {
        public Grease()
        {
        }

        public Grease(IDataReader Reader)
        {
            try
            {
                GreaseID = Convert.ToInt32(Reader["grease_id"]);
                GreaseType = Reader["grease_type"].ToString();
                // A NULL grease_order leaves GreaseOrder null; the parameterless constructor
                // leaves GreaseID null as well.
                if (Reader["grease_order"] != DBNull.Value)
                    GreaseOrder = Convert.ToInt32(Reader["grease_order"]);
            }
            catch (Exception ex)
            {
                // Errors are rethrown as SDTException with the class and constructor names.
                throw new SDTException(ex.Message, "Grease", "Grease(IDataReader Reader)");
            }
        }

        public int? GreaseID { get; set; }
        public string GreaseType { get; set; }
        public int? GreaseOrder { get; set; }

        public override string ToString()
        {
            return string.Format("Grease id={0}, type={1}", GreaseID, GreaseType);
        }
    }
}
