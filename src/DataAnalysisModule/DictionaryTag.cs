namespace DataAnalysisModule
{
    /// <summary>
    /// XPaths and attribute names of the signature document:
    /// <code>
    /// &lt;Data Type="SIG-EXT" CreateTime="2024-05-02T10:15:00" Tag=".." SerialNumber=".."&gt;
    ///   &lt;Settings unit="psi" .../&gt;
    ///   &lt;Results .../&gt;                     (written by the calculators)
    ///   &lt;TrendDataSet Interval=".." ...&gt;&lt;Points&gt;x,y,...&lt;/Points&gt;&lt;SetPoints&gt;t,sp,...&lt;/SetPoints&gt;&lt;/TrendDataSet&gt;
    /// &lt;/Data&gt;
    /// </code>
    /// </summary>
    public static class DictionaryTag
    {
        public const string SETTINGS_PROPERTIES_ELEMENT = TagValue.ROOT_XPATH + "/" + TagValue.SETTINGS_NAME;
        public const string TRENDS_DATA_ELEMENT = TagValue.TREND_DATA_SET_ELEMENT + "/" + AppConst.APSignatureNodePointsNodeName;

        /// <summary>Relative to a trend data set: the set point series of a step test.</summary>
        public const string SET_POINTS_ELEMENT = "SetPoints";

        public const string TYPE_ATTRIBUTE = TagValue.ROOT_XPATH + "/@" + WelteRel.SR.Strings.SignatureType;
        public const string TIME_ATTRIBUTE = TagValue.ROOT_XPATH + "/@" + WelteRel.SR.Strings.CreateTime;
        public const string PRESSURE_UNIT = SETTINGS_PROPERTIES_ELEMENT + "/@" + AppConst.UnitAttrInSettingNode3;

        /// <summary>Raw unit of a device that records in metric units, converted by TransformPressUnit.</summary>
        public const string PRESSURE_UNIT_ATTRIBUTE = SETTINGS_PROPERTIES_ELEMENT + "/@MetricUnit";
        public const string EDLIMIT_ATTRIBUTE = SETTINGS_PROPERTIES_ELEMENT + "/@EdLimit";

        /// <summary>Trend data set attributes: sample interval (s), step length (s), set points (%).</summary>
        public const string INTERVAL_ATTRIBUTE = "Interval";
        public const string TOTAL_TIME_ATTRIBUTE = "TotalTime";
        public const string START_SIGNAL_ATTRIBUTE = "StartSignal";
        public const string END_SIGNAL_ATTRIBUTE = "EndSignal";

        /// <summary>Settings attributes: averaging on/off and the supply pressure of the test.</summary>
        public const string AVGDATA_ATTRIBUTE = "AvgData";
        public const string SIGPRESSURE_ATTRIBUTE = "SigPressure";

        /// <summary>
        /// Results that need a real supply pressure and are blanked when the test has none:
        /// the friction values in pressure units.
        /// </summary>
        public const string SLIPSTICK_ATTRIBUTE = AppConst.ResultHighFrictionAttribute;
        public const string PACKING_FRICTION_ATTRIBUTE = AppConst.ResultHighStaticAttribute;
        public const string LEAKAGE_CLASS_ATTRIBUTE = AppConst.ResultHighStaticPressAttribute;

        public const string COMMA = ",";
    }

    public static class DictionaryValue
    {
        public const string NO = "NO";
    }

    /// <summary>
    /// Elements of the signature document and the attributes the step test calculator writes on
    /// each trend data set (named after the StepTestStepResult property they fill).
    /// </summary>
    public static class TagValue
    {
        public const string DATA_ELEMENT = "Data";
        public const string ROOT_XPATH = "/" + DATA_ELEMENT;
        public const string SETTINGS_NAME = "Settings";
        public const string GENERAL_RESULTS_NAME = "Results";
        public const string TREND_DATA_SET_NAME = "TrendDataSet";
        public const string TREND_DATA_SET_ELEMENT = ROOT_XPATH + "/" + TREND_DATA_SET_NAME;
        public const string GENERAL_RESULTS_ELEMENT = ROOT_XPATH + "/" + GENERAL_RESULTS_NAME;

        public const string STEP_START = nameof(StepTestStepResult.Start);
        public const string STEP_END = nameof(StepTestStepResult.End);
        public const string STEP_MAX_OVERSHOOT = nameof(StepTestStepResult.MaxOvershoot);
        public const string STEP_AVERAGE_ERROR = nameof(StepTestStepResult.AverageError);
        public const string STEP_T86 = nameof(StepTestStepResult.T86);
        public const string STEP_T63 = nameof(StepTestStepResult.T63);
        public const string STEP_TD = nameof(StepTestStepResult.Td);
    }
}
