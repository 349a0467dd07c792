using SytaNix;

namespace DataAnalysisModule
{
    /// <summary>
    /// Result text formats of CalSignResultClass. strValue is the text of a missing value, the
    /// same text ReflectUtil.GetFloatObjectProperty gives for one.
    /// </summary>
    public static class TextMapper
    {
        public const string strValue = "";
        /// <summary>Four decimals (psi values, percentages, times).</summary>
        public const string TextFormat4 = "{0:F4}";
        /// <summary>One decimal more for bar, a unit about fourteen times larger than psi.</summary>
        public const string TextFormat5 = "{0:F5}";
        /// <summary>One decimal less for kPa, a unit about seven times smaller than psi.</summary>
        public const string TextFormat4_1 = "{0:F3}";
    }

    /// <summary>
    /// Keys in ViewDiagResult.m_TextMap of the test type names ConversionUtil.ConvertFromTestType
    /// gives; they are the keys of the chart titles of those types.
    /// </summary>
    public static class TestType
    {
        public const string Step = GeneratedStrings.m_step;
        public const string Ramp = GeneratedStrings.m_ramp;
        public const string XSig = GeneratedStrings.m_ex;
        public const string Signature = GeneratedStrings.m_st;
    }

    public static class EventType
    {
        /// <summary>Text-map key of a type that is none of the known ones.</summary>
        public const string Default = GeneratedStrings.m_und;
    }

    public static class LanguageStr
    {
        /// <summary>Culture name whose number format, with "." as decimal separator, all threads use.</summary>
        public const string EN = "en-US";
    }
}
