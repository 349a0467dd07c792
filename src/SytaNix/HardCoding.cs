namespace SytaNix
{
    /// <summary>
    /// Device ids the importer and calculator managers match, and the names the ramp test
    /// calculator reads and writes. The result attribute names are the RampTestResult and
    /// RampTestStepResult property names (ReportConstants.RampTest_ResultProperties).
    /// </summary>
    public static class HardCoding
    {
        public const string FisherId = "0x1E";
        public const string EmersonId = "0x2A";
        public const string ShangHaiId = "0x3C";

        public const string DvcAP = "0x0A01";
        public const string DvcAPU = "0x0A02";
        public const string DvcAPL = "0x0A03";
        /// <summary>Same device type as DvcAPL (the source table has three AP types).</summary>
        public const string DvcARL = DvcAPL;
        public const string DvcSVI3 = "0x0A11";
        public const string DvcDVC6200 = "0x0A12";
        public const string DvcSVI1000 = "0x0A21";
        public const string DvcSVI1412 = "0x0A22";
        public const string DvcSVI1412T = "0x0A23";
        public const string DvcSVIFF = "0x0B01";
        public const string DvcFVP = "0x0C01";
        public const string DvcFVPH = "0x0C02";

        /// <summary>Prog id whose AP ramp data is never converted from signal to percent.</summary>
        public const string DVC5000Id = "0x7F05";

        /// <summary>Relative to a trend data set: its points.</summary>
        public const string TestDataXPath = DataAnalysisModule.AppConst.APSignatureNodePointsNodeName;

        /// <summary>Settings attributes.</summary>
        public const string UseTopAsZero = "UseTopAsZero";
        public const string UseRadicalCal = "UseRadicalCal";
        public const string VStopEndPointHysteresisCal = "VStopEndPointHysteresisCal";
        public const string VStopEndPointErrorsCal = "VStopEndPointErrorsCal";

        public const string StepPhaseDirection = "Direction";
        public const string UpPhase = "Up";
        public const string DownPhase = "Down";
        public const string StepMaxError = nameof(DataAnalysisModule.RampTestResult.StepMaxError);
        public const string StepMinError = nameof(DataAnalysisModule.RampTestResult.StepMinError);
        public const string StepAverageError = nameof(DataAnalysisModule.RampTestResult.StepAverageError);
        public const string StepErrorValuePattern = "{0:F3}";

        public const string RampHysteresisMax = nameof(DataAnalysisModule.RampTestResult.RampHysteresisMax);
        public const string RampHysteresisMin = nameof(DataAnalysisModule.RampTestResult.RampHysteresisMin);
        public const string RampHysteresisAverage = nameof(DataAnalysisModule.RampTestResult.RampHysteresisAverage);
        public const string RampLinearityMax = nameof(DataAnalysisModule.RampTestResult.RampLinearityMax);
        public const string RampLinearityMin = nameof(DataAnalysisModule.RampTestResult.RampLinearityMin);
        public const string RampLinearityAverage = nameof(DataAnalysisModule.RampTestResult.RampLinearityAverage);
    }
}
