/*
 * Enumerations naming the column groups, column sets, single columns and period scopes of a status
 * report. Names follow a prefix pattern: the part of a column name before its last underscore is
 * the StatusReportColSet it belongs to, and the first segment of each set is its
 * StatusReportColSetGroup.
 */
namespace UltraWave_Suite.Reports
{
    public enum StatusReportColSetGroup
    {
        TreeNode,
        Status,
        Measurement,
        VisualInspection
    }

    public enum StatusReportColSet
    {
        TreeNode,
        Status,
        Measurement,
        Measurement_US,
        Measurement_ACC,
        Measurement_RPM,
        Measurement_TEMP,
        Measurement_HUM,
        Measurement_MF,
        VisualInspection,
    }

    /// <summary>
    /// Values are implicit and follow declaration order, so inserting a column renumbers every
    /// column after it; for example, Status_AlarmLevel is 9 only because nine tree-node columns
    /// come before it.
    /// </summary>
    public enum StatusReportColumn
    {
        TreeNode_Level,
        TreeNode_FullPath,
        TreeNode_RootName,
        TreeNode_Level1Name,
        TreeNode_Level2Name,
        TreeNode_Level3Name,
        TreeNode_Level4Name,
        TreeNode_Level5Name,
        TreeNode_Level6Name,

        Status_AlarmLevel,
        Status_Timestamp,

        Measurement_DeviceEquipmentNo,
        Measurement_DeviceCalibratedOn,
        Measurement_OperatorName,
        Measurement_SensorName,
        Measurement_SensorSerialNo,

        Measurement_US_RMS,
        Measurement_US_MaxRMS,
        Measurement_US_Peak,
        Measurement_US_CrestFactor,
        Measurement_US_Sensitivity,

        Measurement_ACC_RMS,
        Measurement_ACC_Peak,
        Measurement_ACC_Speed,

        Measurement_RPM_Value,

        Measurement_TEMP_Value,
        Measurement_TEMP_Emissitivity,

        Measurement_HUM_Value,
        Measurement_HUM_DewPoint,
        Measurement_HUM_RelHumidity,

        Measurement_MF_Value,

        VisualInspection_Name,
        VisualInspection_Issue,
        VisualInspection_ResolvedOn,
    }

    public enum StatusReportPeriodScope
    {
        CurrentSituation,
        FullHistory,
        DateRange
    }
}
