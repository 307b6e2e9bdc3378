#region Using Directives

using System.Collections.Generic;
using System.Collections;
using System.Data;
using System;

using UltraWave_Suite.Base_Classes;

#endregion

namespace UltraWave_Suite.Grease
{
    /// <summary>
    /// The grease types used by lubrication points and measurements. The PC's list is cached;
    /// RefreshGreaseListCache reads it again.
    /// </summary>
    public class GreaseBusinessLogic
    {
        private static List<Grease> _GreaseList = null;
        private GreaseDataAccess _DataAccess = new GreaseDataAccess();

        /// <summary>
        /// The cached grease types (read on first use).
        /// </summary>
        public static List<Grease> RetrieveGrease()
        {
            if (_GreaseList == null)
            {
                RefreshGreaseListCache();
            }
            return _GreaseList;
        }

        public static void RefreshGreaseListCache()
        {
            _GreaseList = new GreaseDataAccess().GetGreases();
        }

        /// <summary>
        /// The cached grease type with the id, or null.
        /// </summary>
        public static Grease FindGrease(int GreaseID)
        {
            return RetrieveGrease().Find(g => g.GreaseID == GreaseID);
        }

        /// <summary>
        /// The grease types read from the registered database, bypassing the cache.
        /// </summary>
        public List<Grease> RetrieveGreaseNonCached()
        {
            return _DataAccess.GetGreases();
        }

        /// <summary>
        /// Stores the grease type; with KeepID under its own id (a copy to the handheld).
        /// </summary>
        public int SaveGrease(Grease CurrentGrease, bool KeepID)
        {
            return _DataAccess.SaveGrease(CurrentGrease, KeepID, null);
        }

        /// <summary>
        /// Brings grease types from a backup or a handheld into the registered database, within
        /// Trans: a type with the same name is reused, another one is inserted (counted in
        /// NewGreaseTypes). GreaseIDs maps each old id (boxed int) to the id it has now.
        /// </summary>
        public void RestoreGreases(List<Grease> Greases, Hashtable GreaseIDs, IDbTransaction Trans, Statistics Counter)
        {
            if (Greases == null) return;
            List<Grease> existing = _DataAccess.GetGreases();
            foreach (Grease grease in Greases)
            {
                Grease same = existing.Find(g => g.GreaseType == grease.GreaseType);
                int newID;
                if (same != null)
                {
                    newID = (int)same.GreaseID;
                }
                else
                {
                    newID = _DataAccess.SaveGrease(grease, false, Trans);
                    existing.Add(new Grease { GreaseID = newID, GreaseType = grease.GreaseType, GreaseOrder = grease.GreaseOrder });
                    if (Counter != null) Counter.NewGreaseTypes++;
                }
                if (grease.GreaseID.HasValue) GreaseIDs[grease.GreaseID.Value] = newID;
            }
        }
    }
}
