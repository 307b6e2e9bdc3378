#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using UltraWave_Suite.Database;

#endregion

namespace UltraWave_Suite.SurveyList.SDT170Log
{
    /// <summary>
    /// The GARRALIA170 log: which GARRALIA170 lists the instrument has logged readings for. A
    /// node in such a list is deleted only after the user confirms.
    /// </summary>
    public class SDT170LogBusinessLogic
    {
        private SDT170LogDataAccess _DataAccess = new SDT170LogDataAccess();

        public bool CreateLogObjects()
        {
            return _DataAccess.CreateLogObjects();
        }

        /// <summary>
        /// Whether the log holds a record of one of the lists.
        /// </summary>
        public bool IsLogRecordExists(List<SurveyList> Lists)
        {
            try
            {
                return _DataAccess.CountLogRecords(Lists.ConvertAll(List => Convert.ToInt32(List.SurverListID))) > 0;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "SDT170LogBusinessLogic", "IsLogRecordExists(List<SurveyList> Lists)");
            }
        }
    }

    public class SDT170LogDataAccess : DataAccess
    {
        /// <summary>
        /// The log table, after the GARRALIA170 list tables.
        /// </summary>
        public bool CreateLogObjects()
        {
            return ExecuteSQL("CREATE TABLE IF NOT EXISTS tbl_tran_log170 (log_id serial PRIMARY KEY, " +
                "lst_id integer NOT NULL REFERENCES tbl_mast_lists170 (lst_id) ON DELETE CASCADE, " +
                "node_id integer, " +
                "log_datetime timestamp NOT NULL);");
        }

        public int CountLogRecords(List<int> ListIDs)
        {
            if (ListIDs.Count == 0)
            {
                return 0;
            }
            IDbCommand cmd = _Database.GetCommand();
            cmd.Connection = _Database.GetConnection();
            string[] Names = new string[ListIDs.Count];
            for (int i = 0; i < ListIDs.Count; i++)
            {
                Names[i] = _Database.FormatParameterName("lst" + i);
                _Database.SetParameter(cmd, DbType.Int32, "lst" + i, ListIDs[i]);
            }
            cmd.CommandText = "select count(*) from tbl_tran_log170 where lst_id in (" + string.Join(", ", Names) + ");";
            try
            {
                _Database.OpenConnection();
                cmd.Transaction = _Database.CurrentTransaction;
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
            finally
            {
                _Database.CloseConnection();
            }
        }
    }
}
