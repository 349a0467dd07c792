using System.Collections.Generic;

namespace DataAnalysisModule
{
    /// <summary>
    /// Names the standard signature calculator reads and writes. Its results go to the same
    /// attributes as the extended signature results, so one extraction serves both.
    /// </summary>
    public static class HardKeys
    {
        public const string KEY_ATT_PARAMETRIC_DATA = AppConst.APSignatureNodePointsNodeName;
        public const string KEY_GENERATION_PRESSURE_UNIT = AppConst.UnitAttrInSettingNode3;
        public const string KEY_ANALYSIS_PRESSURE_UNIT = AppConst.UnitAttrInSettingNode3Cap;
        public const string KEY_MEASURE_UNIT = AppConst.UnitAttrInSettingNode3;
        public const string KEY_TARGETPRESSURE = "Range";

        public const string VALUE_PRESS_UNIT_PSI = PressureUnitName.psi;
        public const string VALUE_PRESS_UNIT_BAR = PressureUnitName.Bar;
        public const string VALUE_PRESS_UNIT_KPA = PressureUnitName.kPa;
        public const string VALUE_RELATIVE_UNIT = AppConst.UnitPercent;

        /// <summary>Upper and lower end of the fitted range (indexes 3 and 4 of the calculation).</summary>
        public const string KEY_SENST = AppConst.ResultHighFrictionPressAttribute;
        public const string KEY_RAWSENST = AppConst.ResultLowFrictionPressAttribute;

        /// <summary>Maximum, minimum and average half gap in percent (indexes 0 to 2).</summary>
        public const string KEY_HYST_FULLSCALE = AppConst.ResultLowFrictionAttribute;
        public const string KEY_RPEA_FULLSCALE = AppConst.ResultLowStaticPressAttribute;
        public const string KEY_RAWRPEA_FULLSCALE = AppConst.ResultLowStaticAttribute;

        /// <summary>The same three in pressure units (indexes 5 to 7).</summary>
        public const string KEY_HYST_UNIT = AppConst.ResultHighFrictionAttribute;
        public const string KEY_RPEA_UNIT = AppConst.ResultHighStaticPressAttribute;
        public const string KEY_RAWRPEA_UNIT = AppConst.ResultHighStaticAttribute;

        public const string SIGMA_UNIT_STRING = AppConst.NullString;
        public const string DOUBLE_FORMAT = "{0:F4}";

        public const string LOG_SIGNATURE = " signature settings";
        public const string LOG_STANDARD_SIG = " standard signature results";
        public const string LOG_NOMINAL_SIG = " setup line points";
        public const string LOG_ACTUAL_SIG = " measured line points";
        public const string LOG_FULLSCALE = " full scale";
        public const string lOG_RESULT = " final results";
    }

    /// <summary>
    /// Message texts by key.
    /// </summary>
    public class Resource
    {
        public const string INVALID_FULLSCALE_ERROR = "INVALID_FULLSCALE_ERROR";

        private static readonly Resource instance = new Resource();

        private readonly Dictionary<string, string> resources = new Dictionary<string, string>
        {
            { INVALID_FULLSCALE_ERROR, "The full scale value is too small." }
        };

        public static Resource Instance()
        {
            return instance;
        }

        public Dictionary<string, string> Resources
        {
            get { return resources; }
        }
    }
}
