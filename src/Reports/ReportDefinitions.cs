// The project's own report definitions, on the plain stand-in for Crystal Reports written for this
// project (stubs/CrystalDecisions). Each class names the parameters its callers set and, for the
// survey list, its subreport; the stand-in keeps the data and values and its viewer shows them.
// The A4 and Letter classes differ only in name: the stand-in draws no page layout.
using CrystalDecisions.CrystalReports.Engine;

namespace UltraWave_Suite.Reports
{
    /// <summary>Parameter names shared by the A4 and Letter versions of each report.</summary>
    internal static class ReportParameterNames
    {
        // Listings/frmMissedMeasure.cs
        internal static readonly string[] MesMissed =
        {
            "CompanyName", "DbName", "UserName", "PrintDate", "reptitle", "repdate",
            "path", "catname", "lastmeasure", "delay"
        };

        // Listings/frmSurveys.cs (main report)
        internal static readonly string[] SurveyList =
        {
            "CompanyName", "showintervel", "showsensors", "showsensettings", "show170name",
            "DbName", "UserName", "SerialNumber", "PrintDate", "title", "repdate", "surveyname"
        };

        // Listings/frmSurveys.cs (subreport rptSurveyDetails)
        internal static readonly string[] SurveyDetails =
        {
            "measurement", "intervel", "period", "sdt170name", "sensorname", "softid", "unit"
        };

        // Node/frmCategoryAlarm.cs ("Alarm Fired")
        internal static readonly string[] AlarmModeCount =
        {
            "CompanyName", "dbname", "UserName", "PrintDate", "reptitle", "repdate", "path",
            "alarmlevel", "date", "levelname", "alarmname", "alarmmode", "alarmmodedetail"
        };
    }

    /// <summary>Missed measurements, A4. Data: List&lt;MesMissed&gt;.</summary>
    public class rptMesMissed : ReportDocument
    {
        public rptMesMissed()
        {
            DefineParameters(ReportParameterNames.MesMissed);
        }
    }

    /// <summary>Missed measurements, Letter. Data: List&lt;MesMissed&gt;.</summary>
    public class rptMesMissed_Letter : ReportDocument
    {
        public rptMesMissed_Letter()
        {
            DefineParameters(ReportParameterNames.MesMissed);
        }
    }

    /// <summary>Survey list details (subreport of rptSurveyList). Data: List&lt;SurveyDet&gt;.</summary>
    public class rptSurveyDetails : ReportDocument
    {
        public rptSurveyDetails()
        {
            DefineParameters(ReportParameterNames.SurveyDetails);
        }
    }

    /// <summary>Survey lists, A4. Data: List&lt;SurveyHead&gt;; subreport rptSurveyDetails.</summary>
    public class rptSurveyList : ReportDocument
    {
        public rptSurveyList()
        {
            DefineParameters(ReportParameterNames.SurveyList);
            AddSubreport(new rptSurveyDetails());
        }
    }

    /// <summary>Survey lists, Letter. Data: List&lt;SurveyHead&gt;; subreport rptSurveyDetails.</summary>
    public class rptSurveyList_Letter : ReportDocument
    {
        public rptSurveyList_Letter()
        {
            DefineParameters(ReportParameterNames.SurveyList);
            AddSubreport(new rptSurveyDetails());
        }
    }

    /// <summary>Alarm Fired, A4. Data: List&lt;AlarmModeCountList&gt;.</summary>
    public class rptAlarmModeCount : ReportDocument
    {
        public rptAlarmModeCount()
        {
            DefineParameters(ReportParameterNames.AlarmModeCount);
        }
    }

    /// <summary>Alarm Fired, Letter. Data: List&lt;AlarmModeCountList&gt;.</summary>
    public class rptAlarmModeCount_Letter : ReportDocument
    {
        public rptAlarmModeCount_Letter()
        {
            DefineParameters(ReportParameterNames.AlarmModeCount);
        }
    }
}
