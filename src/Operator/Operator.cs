#region Using Directives

using System;
using System.Data;

using UltraWave_Suite.DataReaderExtensions;

#endregion

namespace UltraWave_Suite.Operator
{
    /// <summary>
    /// An operator of tbl_mast_operators (op_id, op_name, op_active). Operator 1 is the system
    /// user, the default operator.
    /// </summary>
    public class Operator
    {
        public Operator()
        {
            IsActive = true;
        }

        public Operator(IDataReader Reader) : this(Reader, string.Empty)
        {
        }

        /// <summary>
        /// Reads the columns named Prefix + op_id, op_name and op_active; a null op_id (no
        /// operator in an outer join) leaves the operator empty. A handheld's table has no
        /// op_active: its operators are active.
        /// </summary>
        public Operator(IDataReader Reader, string Prefix) : this()
        {
            try
            {
                if (Reader[Prefix + "op_id"] == DBNull.Value)
                    return;
                OperatorID = Convert.ToInt32(Reader[Prefix + "op_id"]);
                OperatorName = Reader[Prefix + "op_name"].ToString();
                if (Reader.HasColumn(Prefix + "op_active") && Reader[Prefix + "op_active"] != DBNull.Value)
                    IsActive = Convert.ToBoolean(Reader[Prefix + "op_active"]);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "Operator", "Operator(IDataReader Reader, string Prefix)");
            }
        }

        public int? OperatorID { get; set; }
        public string OperatorName { get; set; }
        public bool IsActive { get; set; }

        public override string ToString()
        {
            return string.Format("Operator id={0}, name={1}, active={2}", OperatorID, OperatorName, IsActive);
        }
    }
}
