using System.Drawing;
using UltraWave_Suite.Properties;

namespace UltraWave_Suite.Lube
{
    /// <summary>
    /// The lubrication state a lube sensor reports with a reading (mes_lube_alarm_status), and
    /// its icon and name in the measurement grid.
    /// </summary>
    public class LubeTools
    {
        public enum LubeAlarmStatus
        {
            OK = 0,
            Warning = 1,
            Danger = 2
        }

        public static Image GetLubeAlarmIcon(LubeAlarmStatus Status)
        {
            switch (Status)
            {
                case LubeAlarmStatus.Warning:
                    return Resources.alarm_vi_warning_small;
                case LubeAlarmStatus.Danger:
                    return Resources.alarm_vi_danger_small;
                default:
                    return Resources.alarm_vi_ok_small;
            }
        }

        public static string GetLubeAlarmLevelName(LubeAlarmStatus Status)
        {
            return Status.ToString();
        }
    }
}
