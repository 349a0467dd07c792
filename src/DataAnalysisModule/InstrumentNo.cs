using SytaNix;

namespace DataAnalysisModule
{
    /// <summary>
    /// Manufacturer and device type ids as ConversionUtil.ConvertFrom sorts them into signature
    /// sources. They are the HardCoding ids of the same devices, so a device's importer,
    /// calculator and source agree.
    /// </summary>
    public static class InstrumentNo
    {
        public const string No = HardCoding.FisherId;
        public const string B315e = HardCoding.EmersonId;

        public const string APType = HardCoding.DvcAP;
        public const string AP3Type = HardCoding.DvcAPU;
        public const string SVI2Type = HardCoding.DvcAPL;

        /// <summary>Counts as AP only when the caller's prog id is not progID.</summary>
        public const string NewSVIType = HardCoding.DvcSVI1412T;

        public const string SVI30Type = HardCoding.DvcSVI3;
        public const string SVI30EType = HardCoding.DvcDVC6200;

        /// <summary>Prog id of this analysis module (ha.hm.A).</summary>
        public const string progID = "0x7F01";
    }
}
