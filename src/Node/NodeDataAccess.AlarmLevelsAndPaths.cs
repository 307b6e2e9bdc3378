/*
 * Computes a category's current alarm level and provides helpers that query or walk the node tree.
 * Both GetAlarmLevel overloads check each alarm attached to the category in the same order:
 * safe-range limits, then absolute thresholds, then relative changes. They stop at the first
 * Danger result and otherwise return the highest level they collected. One overload leaves
 * MeasurementBusinessLogic to fetch readings itself; the other passes it a supplied list of
 * DataRows and a column index map. The other methods build SQL against tbl_mast_categorydetail and
 * tbl_mast_nodes in the shared _sSQL field, walk ParentID links up to the Database node, and check
 * whether a node exists, by SQL on SQLite and through PersistenceFacade on other database types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using UltraWave_Suite.Alarm;
using UltraWave_Suite.Sensor;
using UltraWave_Suite.Measurement;
using UltraWave_Suite.Views;
using UltraWave_Suite.Persistency.DAL;
using UltraWave_Suite.Database;
using System.Transactions;

namespace UltraWave_Suite.Node
{
    public partial class NodeDataAccess:DataAccess
    {
        /// <summary>
        /// Returns null when no measurement is available or when the category has no attached
        /// alarms. Otherwise it returns Danger if any rule hit Danger, Normal if no rule fired, and
        /// otherwise the largest level ID collected. This logic is repeated line for line in the
        /// overload below, so any rule change must be made in both.
        /// </summary>
        private AlarmLevel GetAlarmLevel(MeasurementNode CurrentCategory)
        {
            AlarmBusinessLogic objAlarmBusinessLogic = new AlarmBusinessLogic();
            // Every measurement lookup below goes through this object, which is built from this
            // category's node ID and its sensor's group type.
            MeasurementBusinessLogic objMeasurementBusinessLogic = new MeasurementBusinessLogic(Convert.ToInt32(CurrentCategory.NodeID), CurrentCategory.CategoryDetail.CategorySensor.SensorGroupType);

            AlarmLevel CurrentAlarmLevel = null;
            AlarmBusinessLogic.FieldsOnTrigger fldTriggerField;
            double? MaximumReadingOfAlarm = null;
            bool isDanger = false;
            List<int> lstAlarmLevels = new List<int>();
            // DaysToConsider is reassigned for every absolute rule before it is used; the safe and
            // relative checks pass their own literal day counts instead.
            int? DaysToConsider = null;

            // Unavailable measurements give null rather than Normal, so the caller gets no level
            // at all instead of a computed one.
            if (!objMeasurementBusinessLogic.IsMeasurementAvailable())
            {
                return CurrentAlarmLevel;
            }

            // Alarms are evaluated in list order, so when several could reach Danger, the earlier
            // one ends the scan and later alarms are never read.
            List<Alarm.Alarm> lstAlarms = CurrentCategory.AttachedAlarms;
            for (int intAlarm = 0; intAlarm < lstAlarms.Count; intAlarm++)
            {
                fldTriggerField = lstAlarms[intAlarm].TriggerField;
                // Safe mode needs the one-day maximum to stay inside the configured range. With
                // LowerLimit 10 and a maximum of 10, the inclusive branch passes (10 > 10 is
                // false), but the exclusive branch signals Danger (10 >= 10). The lower limit is
                // also compared against the maximum, not a minimum.
                if (lstAlarms[intAlarm].SafeModeAlarm != null)
                {
                    MaximumReadingOfAlarm = objMeasurementBusinessLogic.RetrieveMaximumMeasurementValue(fldTriggerField, DaysToConsider: 1);
                    // A null maximum means no reading in the window, so the safe-range test is
                    // skipped entirely for this alarm.
                    if (MaximumReadingOfAlarm != null)
                    {
                        if (lstAlarms[intAlarm].SafeModeAlarm.IncludeLowerLimit == true)
                        {
                            if (lstAlarms[intAlarm].SafeModeAlarm.LowerLimit > MaximumReadingOfAlarm)
                            {
                                // Here there is no inner loop, so this break leaves the alarm loop
                                // directly and jumps to the result selection.
                                isDanger = true; break;
                            }
                        }
                        else if (lstAlarms[intAlarm].SafeModeAlarm.LowerLimit >= MaximumReadingOfAlarm)
                        {
                            isDanger = true; break;
                        }

                        // Upper limit mirrors the lower one: with UpperLimit 80, a maximum of
                        // exactly 80 is allowed when inclusive but is Danger when exclusive.
                        if (lstAlarms[intAlarm].SafeModeAlarm.IncludeUpperLimit == true)
                        {
                            if (lstAlarms[intAlarm].SafeModeAlarm.UpperLimit < MaximumReadingOfAlarm)
                            {
                                isDanger = true; break;
                            }
                        }
                        else if (lstAlarms[intAlarm].SafeModeAlarm.UpperLimit <= MaximumReadingOfAlarm)
                        {
                            isDanger = true; break;
                        }
                    }
                }
                if (isDanger) { break; }

                if (lstAlarms[intAlarm].AbsoluteModeAlarm != null)
                {
                    // Every absolute level is checked rather than just the first match, and each
                    // one uses its own time window, so one alarm can add several levels to the
                    // list.
                    for (int intRuleCounter = 0; intRuleCounter < lstAlarms[intAlarm].AbsoluteModeAlarm.AbsoluteLevels.Count; intRuleCounter++)
                    {
                        // ValidOn One, Five and Ten become 1, 5 and 10 days; any other value
                        // passes a null DaysToConsider to the retrieval call.
                        switch (lstAlarms[intAlarm].AbsoluteModeAlarm.AbsoluteLevels[intRuleCounter].ValidOn)
                        {
                            case AlarmBusinessLogic.ValidOn.One:
                                DaysToConsider = 1;
                                break;
                            case AlarmBusinessLogic.ValidOn.Five:
                                DaysToConsider = 5;
                                break;
                            case AlarmBusinessLogic.ValidOn.Ten:
                                DaysToConsider = 10;
                                break;
                            default:
                                DaysToConsider = null;
                                break;
                        }

                        MaximumReadingOfAlarm = objMeasurementBusinessLogic.RetrieveMaximumMeasurementValue(fldTriggerField, DaysToConsider: DaysToConsider);
                        // The trigger is strictly greater than the threshold: with ThresholdValue
                        // 50, a maximum of 50 does not fire but 50.1 does. A null maximum makes
                        // the lifted comparison false.
                        if (MaximumReadingOfAlarm > lstAlarms[intAlarm].AbsoluteModeAlarm.AbsoluteLevels[intRuleCounter].ThresholdValue)
                        {
                            // The enum member's GetHashCode is used as its numeric value so it can
                            // be compared with the stored LevelID.
                            if (lstAlarms[intAlarm].AbsoluteModeAlarm.AbsoluteLevels[intRuleCounter].AbsoluteAlarmLevel.LevelID == AlarmBusinessLogic.AlarmLevels.Danger.GetHashCode())
                            {
                                isDanger = true;
                                // This break only leaves the rule loop; the isDanger check after
                                // the loop is what stops the scan over alarms.
                                break;
                            }
                            // A level that fired but is not Danger is recorded so the highest one
                            // can be chosen at the end.
                            lstAlarmLevels.Add(Convert.ToInt32(lstAlarms[intAlarm].AbsoluteModeAlarm.AbsoluteLevels[intRuleCounter].AbsoluteAlarmLevel.LevelID));
                        }
                    }
                }
                if (isDanger) { break; }

                // Relative mode compares the one-day maximum against a reference value. The
                // reference is a fixed configured value, the one-before-last reading, or
                // (StartingValue) a maximum retrieved with DaysToConsider 0. Any other mode leaves
                // the reference null.
                if (lstAlarms[intAlarm].RelativeModeAlarm != null)
                {
                    double? RelativeReferenceValue = null;

                    double? RelativeModeDangerDifference = null;
                    double? RelativeModeWarningDifference = null;

                    MaximumReadingOfAlarm = objMeasurementBusinessLogic.RetrieveMaximumMeasurementValue(fldTriggerField, DaysToConsider: 1);

                    if (lstAlarms[intAlarm].RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.ReferenceValue)
                    {
                        RelativeReferenceValue = lstAlarms[intAlarm].RelativeModeAlarm.Reference.ReferenceValue;
                    }
                    else if (lstAlarms[intAlarm].RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.RecentValue)
                    {
                        RelativeReferenceValue = objMeasurementBusinessLogic.RetrieveOneBeforeLastMeasurementValue(lstAlarms[intAlarm].TriggerField);
                    }
                    else if (lstAlarms[intAlarm].RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.StartingValue)
                    {
                        RelativeReferenceValue = objMeasurementBusinessLogic.RetrieveMaximumMeasurementValue(fldTriggerField, DaysToConsider: 0);
                    }

                    // Without a reference value no relative rule can be evaluated, so this alarm
                    // adds nothing from relative mode.
                    if (RelativeReferenceValue != null)
                    {
                        for (int intRuleCounter = 0; intRuleCounter < lstAlarms[intAlarm].RelativeModeAlarm.RelativeLevels.Count; intRuleCounter++)
                        {
                            //Verify if sensor is mass flow, another settings need to apply
                            if (lstAlarms[intAlarm].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.MassFlow || lstAlarms[intAlarm].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.RPM || lstAlarms[intAlarm].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Tempreture)
                            {
                                RelativeModeDangerDifference = (RelativeReferenceValue * lstAlarms[intAlarm].RelativeModeAlarm.RelativeLevels[intRuleCounter].DangerDifference) / 100;
                                RelativeModeWarningDifference = (RelativeReferenceValue * lstAlarms[intAlarm].RelativeModeAlarm.RelativeLevels[intRuleCounter].WarningDifference) / 100;
                            }
                            else
                            {
                                RelativeModeDangerDifference = lstAlarms[intAlarm].RelativeModeAlarm.RelativeLevels[intRuleCounter].DangerDifference;
                                RelativeModeWarningDifference = lstAlarms[intAlarm].RelativeModeAlarm.RelativeLevels[intRuleCounter].WarningDifference;
                            }

                            // GrowingUp fires above the reference. With reference 200, danger
                            // difference 20 and warning difference 10, a maximum of 215 adds
                            // Warning and 225 gives Danger. Math.Abs means the sign of the
                            // configured difference is ignored.
                            if (lstAlarms[intAlarm].RelativeModeAlarm.RelativeLevels[intRuleCounter].LevelType == AlarmBusinessLogic.RelativeLevelTypes.GrowingUp)
                            {
                                if ((RelativeReferenceValue + (Math.Abs(RelativeModeDangerDifference.Value))) < MaximumReadingOfAlarm)
                                {
                                    isDanger = true; break;
                                }
                                else if ((RelativeReferenceValue + (Math.Abs(RelativeModeWarningDifference.Value))) < MaximumReadingOfAlarm)
                                {
                                    lstAlarmLevels.Add(AlarmBusinessLogic.AlarmLevels.Warning.GetHashCode());
                                }
                            }
                            else if (lstAlarms[intAlarm].RelativeModeAlarm.RelativeLevels[intRuleCounter].LevelType == AlarmBusinessLogic.RelativeLevelTypes.GrowingDown)
                            {
                                if ((RelativeReferenceValue - (Math.Abs(RelativeModeDangerDifference.Value))) > MaximumReadingOfAlarm)
                                {
                                    isDanger = true; break;
                                }
                                else if ((RelativeReferenceValue - (Math.Abs(RelativeModeWarningDifference.Value))) > MaximumReadingOfAlarm)
                                {
                                    lstAlarmLevels.Add(AlarmBusinessLogic.AlarmLevels.Warning.GetHashCode());
                                }
                            }
                        }
                    }

                }

                // Needed because the Danger breaks inside the relative rule loop only leave that
                // inner loop.
                if (isDanger) { break; }
            }

            
            // With no attached alarms the method returns null instead of looking up a level. The
            // scan below starts from 0, so for collected levels such as 2, 3 and 2 the result is
            // 3; which level wins depends only on the numeric order of the IDs.
            if (lstAlarms.Count > 0)
            {
                int intAlarmLevel = 0;
                if (isDanger) { intAlarmLevel = AlarmBusinessLogic.AlarmLevels.Danger.GetHashCode(); }
                else if (lstAlarmLevels.Count == 0) { intAlarmLevel = AlarmBusinessLogic.AlarmLevels.Normal.GetHashCode(); }
                else
                {
                    for (int intLevel = 0; intLevel < lstAlarmLevels.Count; intLevel++)
                    {
                        if (lstAlarmLevels[intLevel] > intAlarmLevel)
                        {
                            intAlarmLevel = lstAlarmLevels[intLevel];
                        }
                    }
                }
                // The numeric level is turned into an AlarmLevel object by AlarmBusinessLogic;
                // Normal and Danger are looked up the same way as collected IDs.
                CurrentAlarmLevel = objAlarmBusinessLogic.RetrieveAlarmLevel(intAlarmLevel);
            }
            return CurrentAlarmLevel;
        }
        /// <summary>
        /// Applies the same rules and order as the overload above. Every availability and
        /// measurement call also receives ReadingsNeededForAlarmLevel and ColumnIndexes, so values
        /// come from the supplied rows, with ColumnIndexes passed along to locate the trigger
        /// field's column.
        /// </summary>
        private AlarmLevel GetAlarmLevel(MeasurementNode CurrentCategory, List<DataRow> ReadingsNeededForAlarmLevel, Hashtable ColumnIndexes)
        {
            AlarmBusinessLogic objAlarmBusinessLogic = new AlarmBusinessLogic();
            MeasurementBusinessLogic objMeasurementBusinessLogic = new MeasurementBusinessLogic(Convert.ToInt32(CurrentCategory.NodeID), CurrentCategory.CategoryDetail.CategorySensor.SensorGroupType);

            AlarmLevel CurrentAlarmLevel = null;
            AlarmBusinessLogic.FieldsOnTrigger fldTriggerField;
            double? MaximumReadingOfAlarm = null;
            bool isDanger = false;
            List<int> lstAlarmLevels = new List<int>();
            int? DaysToConsider = null;

            // Availability is judged from the supplied rows only; when it fails, null is returned
            // exactly as in the other overload.
            if (!objMeasurementBusinessLogic.IsMeasurementAvailable(ReadingsNeededForAlarmLevel))
            {
                return CurrentAlarmLevel;
            }

            List<Alarm.Alarm> lstAlarms = CurrentCategory.AttachedAlarms;
            for (int intAlarm = 0; intAlarm < lstAlarms.Count; intAlarm++)
            {
                fldTriggerField = lstAlarms[intAlarm].TriggerField;
                if (lstAlarms[intAlarm].SafeModeAlarm != null)
                {
                    // The one-day window here is applied by MeasurementBusinessLogic to the
                    // supplied rows, so the rows must cover that window for the safe check to see
                    // it.
                    MaximumReadingOfAlarm = objMeasurementBusinessLogic.RetrieveMaximumMeasurementValue(ReadingsNeededForAlarmLevel, ColumnIndexes, fldTriggerField, DaysToConsider: 1);
                    if (MaximumReadingOfAlarm != null)
                    {
                        if (lstAlarms[intAlarm].SafeModeAlarm.IncludeLowerLimit == true)
                        {
                            if (lstAlarms[intAlarm].SafeModeAlarm.LowerLimit > MaximumReadingOfAlarm)
                            {
                                isDanger = true; break;
                            }
                        }
                        else if (lstAlarms[intAlarm].SafeModeAlarm.LowerLimit >= MaximumReadingOfAlarm)
                        {
                            isDanger = true; break;
                        }

                        if (lstAlarms[intAlarm].SafeModeAlarm.IncludeUpperLimit == true)
                        {
                            if (lstAlarms[intAlarm].SafeModeAlarm.UpperLimit < MaximumReadingOfAlarm)
                            {
                                isDanger = true; break;
                            }
                        }
                        else if (lstAlarms[intAlarm].SafeModeAlarm.UpperLimit <= MaximumReadingOfAlarm)
                        {
                            isDanger = true; break;
                        }
                    }
                }
                if (isDanger) { break; }

                if (lstAlarms[intAlarm].AbsoluteModeAlarm != null)
                {
                    // Each absolute rule's window (1, 5 or 10 days, or null) is likewise read out
                    // of the supplied rows.
                    for (int intRuleCounter = 0; intRuleCounter < lstAlarms[intAlarm].AbsoluteModeAlarm.AbsoluteLevels.Count; intRuleCounter++)
                    {
                        switch (lstAlarms[intAlarm].AbsoluteModeAlarm.AbsoluteLevels[intRuleCounter].ValidOn)
                        {
                            case AlarmBusinessLogic.ValidOn.One:
                                DaysToConsider = 1;
                                break;
                            case AlarmBusinessLogic.ValidOn.Five:
                                DaysToConsider = 5;
                                break;
                            case AlarmBusinessLogic.ValidOn.Ten:
                                DaysToConsider = 10;
                                break;
                            default:
                                DaysToConsider = null;
                                break;
                        }

                        MaximumReadingOfAlarm = objMeasurementBusinessLogic.RetrieveMaximumMeasurementValue(ReadingsNeededForAlarmLevel, ColumnIndexes, fldTriggerField, DaysToConsider: DaysToConsider);
                        if (MaximumReadingOfAlarm > lstAlarms[intAlarm].AbsoluteModeAlarm.AbsoluteLevels[intRuleCounter].ThresholdValue)
                        {
                            if (lstAlarms[intAlarm].AbsoluteModeAlarm.AbsoluteLevels[intRuleCounter].AbsoluteAlarmLevel.LevelID == AlarmBusinessLogic.AlarmLevels.Danger.GetHashCode())
                            {
                                isDanger = true;
                                break;
                            }
                            lstAlarmLevels.Add(Convert.ToInt32(lstAlarms[intAlarm].AbsoluteModeAlarm.AbsoluteLevels[intRuleCounter].AbsoluteAlarmLevel.LevelID));
                        }
                    }
                }
                // Stops the alarm loop after a Danger hit in the absolute rules, whose break only
                // left the inner rule loop.
                if (isDanger) { break; }

                if (lstAlarms[intAlarm].RelativeModeAlarm != null)
                {
                    double? RelativeReferenceValue = null;

                    double? RelativeModeDangerDifference = null;
                    double? RelativeModeWarningDifference = null;

                    MaximumReadingOfAlarm = objMeasurementBusinessLogic.RetrieveMaximumMeasurementValue(ReadingsNeededForAlarmLevel, ColumnIndexes, fldTriggerField, DaysToConsider: 1);

                    if (lstAlarms[intAlarm].RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.ReferenceValue)
                    {
                        RelativeReferenceValue = lstAlarms[intAlarm].RelativeModeAlarm.Reference.ReferenceValue;
                    }
                    else if (lstAlarms[intAlarm].RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.RecentValue)
                    {
                        // RecentValue takes the one-before-last value from the supplied rows
                        // rather than from a fresh query.
                        RelativeReferenceValue = objMeasurementBusinessLogic.RetrieveOneBeforeLastMeasurementValue(ReadingsNeededForAlarmLevel, ColumnIndexes, lstAlarms[intAlarm].TriggerField);
                    }
                    else if (lstAlarms[intAlarm].RelativeModeAlarm.Mode == AlarmBusinessLogic.RelativeModes.StartingValue)
                    {
                        // StartingValue uses the maximum with DaysToConsider 0, taken from the
                        // same supplied rows.
                        RelativeReferenceValue = objMeasurementBusinessLogic.RetrieveMaximumMeasurementValue(ReadingsNeededForAlarmLevel, ColumnIndexes, fldTriggerField, DaysToConsider: 0);
                    }

                    if (RelativeReferenceValue != null)
                    {
                        for (int intRuleCounter = 0; intRuleCounter < lstAlarms[intAlarm].RelativeModeAlarm.RelativeLevels.Count; intRuleCounter++)
                        {
                            //Verify if sensor is mass flow, another settings need to apply
                            if (lstAlarms[intAlarm].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.MassFlow || lstAlarms[intAlarm].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.RPM || lstAlarms[intAlarm].AlarmSensor.SensorGroupType == SensorBusinessLogic.SensorGroups.Tempreture)
                            {
                                RelativeModeDangerDifference = (RelativeReferenceValue * lstAlarms[intAlarm].RelativeModeAlarm.RelativeLevels[intRuleCounter].DangerDifference) / 100;
                                RelativeModeWarningDifference = (RelativeReferenceValue * lstAlarms[intAlarm].RelativeModeAlarm.RelativeLevels[intRuleCounter].WarningDifference) / 100;
                            }
                            else
                            {
                                RelativeModeDangerDifference = lstAlarms[intAlarm].RelativeModeAlarm.RelativeLevels[intRuleCounter].DangerDifference;
                                RelativeModeWarningDifference = lstAlarms[intAlarm].RelativeModeAlarm.RelativeLevels[intRuleCounter].WarningDifference;
                            }

                            if (lstAlarms[intAlarm].RelativeModeAlarm.RelativeLevels[intRuleCounter].LevelType == AlarmBusinessLogic.RelativeLevelTypes.GrowingUp)
                            {
                                if ((RelativeReferenceValue + (Math.Abs(RelativeModeDangerDifference.Value))) < MaximumReadingOfAlarm)
                                {
                                    isDanger = true; break;
                                }
                                else if ((RelativeReferenceValue + (Math.Abs(RelativeModeWarningDifference.Value))) < MaximumReadingOfAlarm)
                                {
                                    lstAlarmLevels.Add(AlarmBusinessLogic.AlarmLevels.Warning.GetHashCode());
                                }
                            }
                            else if (lstAlarms[intAlarm].RelativeModeAlarm.RelativeLevels[intRuleCounter].LevelType == AlarmBusinessLogic.RelativeLevelTypes.GrowingDown)
                            {
                                if ((RelativeReferenceValue - (Math.Abs(RelativeModeDangerDifference.Value))) > MaximumReadingOfAlarm)
                                {
                                    isDanger = true; break;
                                }
                                else if ((RelativeReferenceValue - (Math.Abs(RelativeModeWarningDifference.Value))) > MaximumReadingOfAlarm)
                                {
                                    lstAlarmLevels.Add(AlarmBusinessLogic.AlarmLevels.Warning.GetHashCode());
                                }
                            }
                        }
                    }

                }

                // Ends the alarm scan after a Danger hit in relative mode, whose break only left
                // the rule loop.
                if (isDanger) { break; }
            }


            // Result selection is identical to the other overload: Danger first, Normal when
            // nothing fired, otherwise the largest collected level ID.
            if (lstAlarms.Count > 0)
            {
                int intAlarmLevel = 0;
                if (isDanger) { intAlarmLevel = AlarmBusinessLogic.AlarmLevels.Danger.GetHashCode(); }
                else if (lstAlarmLevels.Count == 0) { intAlarmLevel = AlarmBusinessLogic.AlarmLevels.Normal.GetHashCode(); }
                else
                {
                    for (int intLevel = 0; intLevel < lstAlarmLevels.Count; intLevel++)
                    {
                        if (lstAlarmLevels[intLevel] > intAlarmLevel)
                        {
                            intAlarmLevel = lstAlarmLevels[intLevel];
                        }
                    }
                }
                CurrentAlarmLevel = objAlarmBusinessLogic.RetrieveAlarmLevel(intAlarmLevel);
            }
            return CurrentAlarmLevel;
        }

        /// <summary>
        /// Parses each ID as Int64 and writes it back out, so the IN list holds only integers; for
        /// example, {"7", "012"} becomes "7,12". A non-numeric ID throws before any SQL is built, a
        /// null ID becomes 0, and an empty array gives an empty string, which leaves the callers'
        /// IN clause empty.
        /// </summary>
        private static string JoinNodeIDs(string[] NodeIDs)
        {
            return string.Join(",", Array.ConvertAll(NodeIDs, ID => Convert.ToInt64(ID).ToString()));
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a single-quoted SQL literal; for
        /// example, a'b becomes a''b. A null value stays null, which string.Format writes as
        /// nothing, giving ''.
        /// </summary>
        private static string EscapeSqlText(string Value)
        {
            return Value == null ? null : Value.Replace("'", "''");
        }

        /// <summary>
        /// Returns false only when the given categories use more than one distinct soft_id. The
        /// inner query groups their detail rows by soft_id and the outer query counts the groups.
        /// count ignores a null soft_id, so a null group is not counted, and no rows at all keeps
        /// the result true.
        /// </summary>
        public bool CheckCategoriesAttachWithSameSensor(string[] CategoryIDs)
        {
            IDataReader oDataReader = null;
            bool isValid = true;
            _sSQL = string.Format("select count(a.soft_id) as sensor_count from (select soft_id from tbl_mast_categorydetail where node_id in ({0}) group by soft_id) a;", JoinNodeIDs(CategoryIDs));
            try
            {
                oDataReader = ExecuteReader(_sSQL);
                if (oDataReader.Read())
                {
                    // The count is read through ToString and Convert.ToInt32, so whatever numeric
                    // type the provider returns is handled the same way.
                    if (Convert.ToInt32(oDataReader["sensor_count"].ToString()) > 1)
                    {
                        isValid = false;
                    }
                }
                oDataReader.Close();
                return isValid;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (oDataReader != null)
                {
                    oDataReader.Close();
                }
            }

        }

        /// <summary>
        /// Writes the same interval and interval type to the detail row of every listed category in
        /// a single UPDATE. The type is stored as its enum number via GetHashCode. The method
        /// either returns true or throws.
        /// </summary>
        public bool SetCategoryIntervels(int Intervel, NodeBusinessLogic.CategoryIntervels IntervelType, string[] CategoryIDs)
        {
            _sSQL = "update tbl_mast_categorydetail set cat_intervel={0},intervel_type={1} where node_id in ({2});";
            _sSQL = string.Format(_sSQL, Intervel, IntervelType.GetHashCode(), JoinNodeIDs(CategoryIDs));
            try
            {
                ExecuteSQL(_sSQL);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Shorthand for the full path with category names included. Any failure is rethrown as an
        /// SDTException that carries only the message text and the method name.
        /// </summary>
        public string GetNodeFullPath(int NodeID)
        {
            try
            {
                return GetNodeFullPath(NodeID, true);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeDataAccess", "GetNodeFullPath(int NodeID)");
            }
        }

        /// <summary>
        /// Follows ParentID links up from NodeID and puts each node's name in front, separated by a
        /// backslash, until a Database node is reached, whose name becomes the first segment. For
        /// DB1 &gt; Plant &gt; Pump, the result is "DB1\Plant\Pump", or "DB1\Plant" when category
        /// names are excluded.
        /// </summary>
        public string GetNodeFullPath(int NodeID, bool IncludeCategoryName)
        {
            int intParentID = NodeID;
            string strFullPath = string.Empty;
            try
            {                
                NodeBase objCurrentNodeData;
                while (true)
                {
                    objCurrentNodeData = GetNode(intParentID, false, false, false, false);
                    if (objCurrentNodeData != null)
                    {
                        // Category nodes still pass on their ParentID when IncludeCategoryName is
                        // false, so the climb goes through them even though their names are left
                        // out.
                        if (objCurrentNodeData.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category)
                        {
                            MeasurementNode objCurrentCategory = objCurrentNodeData as MeasurementNode;
                            if (IncludeCategoryName)
                            {
                                if (strFullPath == string.Empty)
                                {
                                    strFullPath = objCurrentCategory.NodeName;
                                }
                                else
                                {
                                    strFullPath = objCurrentCategory.NodeName + "\\" + strFullPath;
                                }
                            }
                            intParentID = Convert.ToInt32(objCurrentCategory.ParentID);
                        }
                        else if (objCurrentNodeData.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.TreeNode)
                        {
                            TreeNode objCurrentTreeNode = objCurrentNodeData as TreeNode;

                            if (strFullPath == string.Empty)
                            {
                                strFullPath = objCurrentTreeNode.NodeName;
                            }
                            else
                            {
                                strFullPath = objCurrentTreeNode.NodeName + "\\" + strFullPath;
                            }
                            intParentID = Convert.ToInt32(objCurrentTreeNode.ParentID);
                        }
                        else if (objCurrentNodeData.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Database)
                        {
                            break;
                        }
                    }
                    else
                    {
                        // A missing node ends the climb early and returns the path built so far
                        // without any database name; an empty string if the first node was
                        // missing.
                        return strFullPath;
                    }
                }

                // After the loop, objCurrentNodeData is the Database node that caused the break,
                // so its name goes in front of everything else.
                if (strFullPath == string.Empty)
                {
                    strFullPath = objCurrentNodeData.NodeName;
                }
                else
                {
                    strFullPath = objCurrentNodeData.NodeName + "\\" + strFullPath;
                }
                return strFullPath;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "NodeDataAccess", "GetNodeFullPath(int NodeID, bool IncludeCategoryName)");
            }
        }

        /// <summary>
        /// Builds one view per database from NodeBusinessLogic, keeping only the ID and name and
        /// the order in which the databases were returned.
        /// </summary>
        public List<UltraWave_Suite.Views.Node.DatabaseView> GetDatabaseViews()
        {
            NodeBusinessLogic objBusinessLogic = new NodeBusinessLogic();
            List<DatabaseNode> lstDatabases = objBusinessLogic.RetrieveDatabases();
            List<UltraWave_Suite.Views.Node.DatabaseView> lstDatabaseViews = new List<Views.Node.DatabaseView>();
            for (int intDatabaseCounter = 0; intDatabaseCounter < lstDatabases.Count; intDatabaseCounter++)
            {
                UltraWave_Suite.Views.Node.DatabaseView UADatabase = new Views.Node.DatabaseView();
                UADatabase.DatabaseID = lstDatabases[intDatabaseCounter].NodeID;
                UADatabase.DatabaseName = lstDatabases[intDatabaseCounter].NodeName;
                lstDatabaseViews.Add(UADatabase);
            }
            return lstDatabaseViews;
        }

        /// <summary>
        /// Climbs from ParentNodeID, remembering the last non-database node visited, and returns
        /// that node once the Database node is reached. This is the top of the branch just below
        /// the database. For DB(1) &gt; A(2) &gt; B(3) &gt; cat(4), the call (4, 3) visits 3, then
        /// 2, then 1, and returns node 2. If ParentNodeID is already the database, the node for
        /// CurrentNodeID is returned.
        /// </summary>
        public NodeBase GetTreeBranchParent(int CurrentNodeID, int ParentNodeID)
        {
            int? TempCurrentNode = CurrentNodeID;
            int? TempParentNode = ParentNodeID;
            while (true)
            {
                NodeBase currentNode = GetNode(Convert.ToInt32(TempParentNode));
                if (currentNode.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Database)
                {
                    break;
                }
                else if (currentNode.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.TreeNode)
                {
                    TreeNode objCurrentTreeNode = currentNode as TreeNode;
                    TempCurrentNode = objCurrentTreeNode.NodeID;
                    TempParentNode = objCurrentTreeNode.ParentID;
                }
                else if (currentNode.TreeNodeType == NodeBusinessLogic.TreeNodeTypes.Category)
                {
                    MeasurementNode objCurrentTreeNode = currentNode as MeasurementNode;
                    TempCurrentNode = objCurrentTreeNode.NodeID;
                    TempParentNode = objCurrentTreeNode.ParentID;
                }
            }
            // The node is loaded again by ID here, since the loop only kept IDs and not the node
            // objects.
            return GetNode(Convert.ToInt32(TempCurrentNode));
        }

        /// <summary>
        /// True when a node with this ID sits directly under this parent. On SQLite this is one
        /// query on tbl_mast_nodes. Other database types ask PersistenceFacade with a DatabaseNode
        /// template, then TreeNode, then MeasurementNode, stopping at the first match. Either way,
        /// the result is logged at Verbose.
        /// </summary>
        private bool IsNodeExists(int Node_ID, int Parent_ID)
        {
            bool isExists = false;

            if (_Database.DbType == Database.DAShared.DbTypes.SQLite)
            {
                IDataReader oDataReader = null;
                _sSQL = string.Format("select node_id from tbl_mast_nodes where node_id={0} and node_parentid={1};", Node_ID, Parent_ID);
                try
                {
                    // The extra true argument is passed to ExecuteReader here as in
                    // IsCategoryExists; the plain ExecuteReader(_sSQL) form is used by
                    // CheckCategoriesAttachWithSameSensor.
                    oDataReader = ExecuteReader(_sSQL, true);
                    if (oDataReader.Read())
                    {
                        isExists = true;
                    }
                    oDataReader.Close();
                    Log.Instance.LogMsg("reading from DB " + _Database.DbType.ToString() + " node id = " + Node_ID + " with parent id = " + Parent_ID + " exists = " + isExists, Log.Level.Verbose);
                    return isExists;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (oDataReader != null)
                    {
                        oDataReader.Close();
                    }
                }
            }
            else
            {
                NodeBase tmpNode;
                // Each template carries only NodeID and ParentID and is passed together with its
                // own type's className, so each of the three calls searches one node type.
                tmpNode = new DatabaseNode
                {
                    NodeID = Node_ID,
                    ParentID = Parent_ID
                };
                try
                {
                    if (PersistenceFacade.GetInstance.Get(tmpNode, DatabaseNode.className).Count > 0)
                    {
                        isExists = true;
                    }
                    else
                    {
                        tmpNode = new TreeNode
                        {
                            NodeID = Node_ID,
                            ParentID = Parent_ID
                        };
                        if (PersistenceFacade.GetInstance.Get(tmpNode, TreeNode.className).Count > 0)
                        {
                            isExists = true;
                        }
                        else
                        {
                            tmpNode = new MeasurementNode
                            {
                                NodeID = Node_ID,
                                ParentID = Parent_ID
                            };
                            if (PersistenceFacade.GetInstance.Get(tmpNode, MeasurementNode.className).Count > 0)
                            {
                                isExists = true;
                            }
                        }
                    }
                    Log.Instance.LogMsg("reading from DB " + _Database.DbType.ToString() + " node id = " + Node_ID + " with parent id = " + Parent_ID + " exists = " + isExists, Log.Level.Verbose);
                    return isExists;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Returns the node_id of a category under ParentID whose detail row has this soft_id, or
        /// null if there is none. Only the first row is read when several match. The non-SQLite
        /// query also requires a.active=true, so inactive categories are ignored there, while the
        /// SQLite query has no active filter.
        /// </summary>
        public int? IsCategoryExists(int ParentID, string SoftID)
        {
            int? CategoryID = null;
            IDataReader oDataReader = null;
            if (_Database.DbType == Database.DAShared.DbTypes.SQLite)
            {
                // SoftID is quoted after escaping; a null SoftID becomes an empty literal and only
                // matches an empty soft_id.
                _sSQL = string.Format("select a.node_id as category_id from tbl_mast_nodes a,tbl_mast_categorydetail b where a.node_id=b.node_id and a.node_parentid={0} and b.soft_id='{1}';", ParentID, EscapeSqlText(SoftID));
            }
            else
            {
                _sSQL = string.Format("select a.node_id as category_id from tbl_mast_nodes a,tbl_mast_categorydetail b where a.active=true and a.node_id=b.node_id and a.node_parentid={0} and b.soft_id='{1}';", ParentID, EscapeSqlText(SoftID));
            }
            try
            {
                oDataReader = ExecuteReader(_sSQL, true);
                if (oDataReader.Read())
                {
                    // The value is read through ToString and Convert.ToInt32, so an ID too large
                    // for Int32 throws here instead of being returned.
                    CategoryID = Convert.ToInt32(oDataReader["category_id"].ToString());
                }
                oDataReader.Close();
                // Whether or not a category was found, the outcome is logged at Verbose along with
                // the parent and soft ID.
                if (CategoryID != null)
                {
                    Log.Instance.LogMsg("reading from DB " + _Database.DbType.ToString() + " measurement node exists under parent id = " + ParentID + " for sensor soft id = " + SoftID, Log.Level.Verbose);
                }
                else
                {
                    Log.Instance.LogMsg("reading from DB " + _Database.DbType.ToString() + " measurement node not exists under parent id = " + ParentID + " for sensor soft id = " + SoftID, Log.Level.Verbose);
                }
                return CategoryID;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (oDataReader != null)
                {
                    oDataReader.Close();
                }
            }
        }
    }
}
