namespace DataAnalysisModule
{
    /// <summary>
    /// Pressure unit texts as written in signature files and shown with results; they are the
    /// EPressureUnitType names.
    /// </summary>
    public static class PressureUnit
    {
        public const string PSI = nameof(EPressureUnitType.psi);
        public const string bar = nameof(EPressureUnitType.bar);
        public const string kpa = nameof(EPressureUnitType.kPa);
    }

    /// <summary>
    /// Pressure unit texts in lower case, for comparison with a lower-cased unit value.
    /// </summary>
    public static class PressureUnitName
    {
        public const string psi = "psi";
        public const string Bar = "bar";
        public const string kPa = "kpa";
    }

    /// <summary>
    /// Unit codes of devices that record pressure in metric units (compared ignoring case).
    /// </summary>
    public static class MetricUnit
    {
        public const string MPA = "MPA";
        public const string PSI = "PSI";
        public const string BAR = "BAR";
    }

    /// <summary>
    /// Smoothing window sizes, in points.
    /// </summary>
    public static class EAvgMethod
    {
        public const int KSmoothAverage9Point = 9;
    }
}
