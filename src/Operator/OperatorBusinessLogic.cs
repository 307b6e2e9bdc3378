#region Using Directives

using System.Collections.Generic;
using System.Collections;
using System.Data;

using UltraWave_Suite.Base_Classes;

#endregion

namespace UltraWave_Suite.Operator
{
    /// <summary>
    /// The operators who take measurements, and those attached to each database.
    /// </summary>
    public class OperatorBusinessLogic
    {
        private OperatorDataAccess _DataAccess = new OperatorDataAccess();

        /// <summary>
        /// The operators attached to the database; with ActiveOnly only the active ones.
        /// </summary>
        public List<Operator> RetrieveAttachedOperators(int DatabaseID, bool ActiveOnly)
        {
            return _DataAccess.GetAttachedOperators(DatabaseID, ActiveOnly);
        }

        /// <summary>
        /// All operators; with ActiveOnly only the active ones, without WithDefault not the
        /// default operator (the system user).
        /// </summary>
        public List<Operator> RetrieveOperators(bool ActiveOnly, bool WithDefault)
        {
            List<Operator> operators = _DataAccess.GetOperators(ActiveOnly);
            if (!WithDefault) operators.RemoveAll(o => o.OperatorID == OperatorDataAccess.DefaultOperatorID);
            return operators;
        }

        /// <summary>
        /// The operator with the id, or null (also when ActiveOnly and it is inactive).
        /// </summary>
        public Operator RetrieveOperator(int OperatorID, bool ActiveOnly = false)
        {
            Operator current = _DataAccess.GetOperator(OperatorID);
            if (current != null && ActiveOnly && !current.IsActive) return null;
            return current;
        }

        /// <summary>
        /// The default operator: the system user, used when no operator is known.
        /// </summary>
        public Operator RetrieveDefaultOperator()
        {
            return _DataAccess.GetOperator(OperatorDataAccess.DefaultOperatorID);
        }

        /// <summary>
        /// Stores the operator without attaching it to a database; with KeepID under its own id
        /// (the copy on the handheld).
        /// </summary>
        public int SaveOperatorOnly(Operator CurrentOperator, bool KeepID)
        {
            return _DataAccess.SaveOperator(CurrentOperator, KeepID, null);
        }

        /// <summary>
        /// Brings operators from a backup or a handheld into the database node, within Trans: an
        /// operator with the same name is reused, another one is inserted (counted in
        /// NewOperators); each is attached to the node. OperatorIDs maps each old id (boxed int)
        /// to the id it has now.
        /// </summary>
        public void RestoreOperators(int DatabaseID, List<Operator> Operators, Hashtable OperatorIDs, IDbTransaction Trans, Statistics Counter)
        {
            if (Operators == null) return;
            List<Operator> existing = _DataAccess.GetOperators(false);
            foreach (Operator current in Operators)
            {
                Operator same = existing.Find(o => o.OperatorName == current.OperatorName);
                int newID;
                if (same != null)
                {
                    newID = (int)same.OperatorID;
                }
                else
                {
                    newID = _DataAccess.SaveOperator(current, false, Trans);
                    existing.Add(new Operator { OperatorID = newID, OperatorName = current.OperatorName, IsActive = current.IsActive });
                    if (Counter != null) Counter.NewOperators++;
                }
                _DataAccess.AttachOperator(newID, DatabaseID, Trans);
                if (current.OperatorID.HasValue) OperatorIDs[current.OperatorID.Value] = newID;
            }
        }
    }
}
