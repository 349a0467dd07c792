namespace DataAnalysisModule
{
    /// <summary>
    /// Element and attribute names of the signature XML format and the texts the calculators log
    /// with. The extended signature result attributes are named after the ExtSigTestResult property
    /// each one fills, in the order of ReportConstants.SigTest_ResultProperties.
    /// </summary>
    public static class AppConst
    {
        /// <summary>Child element of a trend data set that holds its x,y points.</summary>
        public const string APSignatureNodePointsNodeName = "Points";

        /// <summary>Trend data set attributes bounding the travel window of a signature line.</summary>
        public const string ExSigSettingNodeStartPressureAttrName = "StartPressure";
        public const string ExSigSettingNodeEndPressureAttrName = "EndPressure";

        /// <summary>Older files keep the travel window on the settings element.</summary>
        public const string ExSigLegacySettingStartPressureAttribute = "SigStartPressure";
        public const string ExSigLegacySettingEndPressureAttribute = "SigEndPressure";

        /// <summary>0 when a single-step loop holds the return line after the turn.</summary>
        public const string APStepNodeStartToEndAttributeName = "StartToEnd";

        /// <summary>Settings attribute carrying a device firmware version.</summary>
        public const string FirmwareVersionAttribute = "FirmwareVersion";

        /// <summary>Pressure unit attribute of the settings element, and its capitalised variant.</summary>
        public const string UnitAttrInSettingNode3 = "unit";
        public const string UnitAttrInSettingNode3Cap = "Unit";

        /// <summary>Unit value for pressures given in percent of the "Range" settings attribute.</summary>
        public const string UnitPercent = "%";

        /// <summary>Written in place of a value that could not be computed.</summary>
        public const string NullString = "N/A";

        /// <summary>Prog id the ramp calculator receives from the device calculators.</summary>
        public const string RampTestTestType = ConversionUtil.SigType_Ramp;

        public const string ResultHighFrictionPressAttribute = nameof(ExtSigTestResult.HighSpringRange);
        public const string ResultLowFrictionPressAttribute = nameof(ExtSigTestResult.LowSpringRange);
        public const string ResultHighFrictionAttribute = nameof(ExtSigTestResult.MaxFrictionPress);
        public const string ResultLowFrictionAttribute = nameof(ExtSigTestResult.MaxFriction);
        public const string ResultHighStaticPressAttribute = nameof(ExtSigTestResult.MinFrictionPress);
        public const string ResultLowStaticPressAttribute = nameof(ExtSigTestResult.MinFriction);
        public const string ResultHighStaticAttribute = nameof(ExtSigTestResult.AverageFrictionPress);
        public const string ResultLowStaticAttribute = nameof(ExtSigTestResult.AverageFriction);

        public const string ExtendedSignatureResultsAll = "Extended signature results.";

        /// <summary>Setting name under which a signature's comment is listed.</summary>
        public const string CommentSettingName = "Comment";

        /// <summary>Analysis log file, relative to the working directory.</summary>
        public const string AnalysisLogFile = "DataAnalysis.log";

        /// <summary>Separates the timestamp from the title in a log entry.</summary>
        public const string LogTitleSeparator = " ";

        /// <summary>
        /// Registry keys under HKEY_CLASSES_ROOT that tell whether a program for a file kind is
        /// installed: the file extension keys and their list of registered programs.
        /// </summary>
        public const string SpreadsheetFileKey = ".xlsx";
        public const string PdfFileKey = ".pdf";
        public const string RegisteredProgramsKey = "OpenWithProgids";
    }
}
