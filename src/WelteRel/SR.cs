using SytaNix;

namespace WelteRel
{
    /// <summary>
    /// String resources of the data analysis charts.
    /// </summary>
    public static class SR
    {
        public static class Strings
        {
            /// <summary>
            /// SignatureData field names: the attributes (or child elements) of a Signature
            /// element in data-manager and external baseline XML files. Data is the signature
            /// document itself.
            /// </summary>
            public const string ID = "ID";
            public const string SerialNumber = "SerialNumber";
            public const string SignatureType = "Type";
            public const string ManufacturerID = "ManufacturerID";
            public const string DeviceTypeID = "DeviceTypeID";
            public const string DeviceID = "DeviceID";
            public const string Filename = "Filename";
            public const string CreateTime = "CreateTime";
            public const string Data = DataAnalysisModule.TagValue.DATA_ELEMENT;
            public const string SequencerTaskExecutionID = "SequencerTaskExecutionID";
            public const string UserName = "UserName";
            public const string SignatureTag = "Tag";

            /// <summary>
            /// External baseline files: the spreadsheet kind (comma separated values) and the XML
            /// kind. Both are taken as data of the FVP device family, whose importer reads the
            /// spreadsheet kind.
            /// </summary>
            public const string DataAnalysisChtFilter_PressureMasterNETExternalBaselineFile_Extension = ".csv";
            public const string DataAnalysisChtFilter_PressureMasterNETExternalBaselineFiles =
                "External baseline files (*.csv;*.xml)|*.csv;*.xml|Spreadsheet files (*.csv)|*.csv|XML files (*.xml)|*.xml";
            public const string DataAnalysisChtManufacture = HardCoding.ShangHaiId;
            public const string DataAnalysisChtDeviceType_PM620 = HardCoding.DvcFVPH;
            public const string DataAnalysisChtDeviceType_PM620T = HardCoding.DvcFVP;

            /// <summary>Key under which a data-management test is kept.</summary>
            public const string DataAnalysisChtDataManagerDataFile = "DataManagerTest";

            public const string DataAnalysisChtMessageBox_AddCommentFailed = "The comment could not be added.";
            public const string DataAnalysisChtMessageBox_OpenDataMangerFileFailed = "The data manager file could not be opened.";
        }
    }
}
