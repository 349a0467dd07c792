using System.IO;

namespace DataAnalysisModule
{
    /// <summary>
    /// Settings file of DataAnalysisConfig: its path, the root and child node names and the XPaths
    /// of the children. The file sits in DataAnalysisConfig's settings folder and looks like
    /// &lt;DataAnalysisConfig&gt;&lt;Threshold&gt;15&lt;/Threshold&gt;...&lt;/DataAnalysisConfig&gt;.
    /// </summary>
    public static class CommonStringUtil
    {
        /// <summary>
        /// Made a full path, so XmlDocument.Load takes it as a file on any system (on Linux the
        /// folder is relative to the working directory, and a relative "C:" path would be read as
        /// a drive letter).
        /// </summary>
        public static readonly string PATHIFSXML = Path.GetFullPath("C://ProgramData//Melrarex//WelteRel//DataAnalysisConfig.xml");

        /// <summary>XML declaration version and encoding of the settings file.</summary>
        public const string ONE = "1.0";
        public const string UTF8 = "utf-8";
        public const string EMPTY = "";
        /// <summary>Stored value of a switch that is off; the same value as ConfigStringUtil.ZERO.</summary>
        public const string ZERO = ConfigStringUtil.ZERO;

        public const string NODE_PATHCONFIG = "DataAnalysisConfig";
        public const string NODENAME_THRESHOLD = "Threshold";
        public const string NODENAME_SMOOTH = "Smooth";
        public const string NODENAME_AVERAGINGSIZE = "AveragesCount";
        public const string NODENAME_CROPEXTLOOP = "CropExtLoopPoint";
        public const string NODENAME_LIVETUNING = "IsLivetuning";
        public const string NODENAME_DIAGNOSTIC = "DiagnosticDistance";
        public const string NODENAME_LOGSHOWCHECK = "LogShow";
        public const string NODENAME_NOISETHRESHOLD = "NoiseThreshold";

        public const string NODE_PATHCONFIG_CHILD_THRESHOLD = NODE_PATHCONFIG + "/" + NODENAME_THRESHOLD;
        public const string NODECONFIG_PATHCHILD_SMOOTH = NODE_PATHCONFIG + "/" + NODENAME_SMOOTH;
        public const string NODECONFIG_PATHCHILD_AVERAGINGSIZE = NODE_PATHCONFIG + "/" + NODENAME_AVERAGINGSIZE;
        public const string NODECONFIG_PATHCHILD_CROPEXTLOOP = NODE_PATHCONFIG + "/" + NODENAME_CROPEXTLOOP;
        public const string NODECONFIG_PATHCHILD_LIVETUNING = NODE_PATHCONFIG + "/" + NODENAME_LIVETUNING;
        public const string NODECONFIG_PATHCHILD_DIAGNOSTIC = NODE_PATHCONFIG + "/" + NODENAME_DIAGNOSTIC;
        public const string NODECONFIG_PATHCHILD_LOGSHOWCHECK = NODE_PATHCONFIG + "/" + NODENAME_LOGSHOWCHECK;
        public const string NODECONFIG_PATHCHILD_NOISETHRESHOLD = NODE_PATHCONFIG + "/" + NODENAME_NOISETHRESHOLD;
    }

    /// <summary>
    /// Values, labels and messages of the DataAnalysisConfig dialog. Switches are stored as ONE/ZERO;
    /// TRUE/FALSE are the textual booleans the getters also accept.
    /// </summary>
    public static class ConfigStringUtil
    {
        public const string ZERO = "0";
        public const string ONE = "1";
        public const string HUNDRED = "100";
        public const string TRUE = "True";
        public const string FALSE = "False";
        public const string MAX_THRESHOLD = "30";
        public const string MIN_AVERAGINGSIZE = "2";
        public const string MAX_AVERAGINGSIZE = "6";

        /// <summary>Shown after REVISIONLEVEL when the assembly has no file version.</summary>
        public const string VERSIONBLACK = "";
        public const string REVISIONLEVEL = "Rev. ";
        public const string REVISION_LABEL = "Rev.";
        public const string CONFIG_TITLE = "Data Analysis Settings";
        public const string FONT_NAME = "Tahoma";
        public const string CONFIRM = "OK";
        public const string CANCEL = "Cancel";
        public const string RESET = "Reset";
        public const string PERCENT = "%";
        public const string SIGNATURE_THRESHOLD_LABEL = "Threshold";
        public const string DIAGNOSTIC_DISTANCE_LABEL = "Diagnostic Distance (%)";
        public const string NOISE_THRESHOLD_LABEL = "Noise Threshold (%)";

        public const string WARNING_CAPTION = "Warning";
        public const string DIAGNOSTIC_RANGE_ERROR = "The diagnostic distance must be between 0 and 100.";
        public const string NOISE_RANGE_ERROR = "The noise threshold must be between 0 and 100.";
        public const string NOISE_NOT_BELOW_DIAGNOSTIC_ERROR = "The noise threshold must be below the diagnostic distance.";
        public const string THRESHOLD_RANGE_ERROR = "The threshold must be between 0 and 30.";
        public const string AVERAGINGSIZE_RANGE_ERROR = "The averages count must be between 2 and 6.";
    }

    /// <summary>
    /// Defaults of the data analysis settings, each inside the range the dialog accepts.
    /// </summary>
    public static class SignatureDataAnalysisConfigToolbar
    {
        public const string DEFAULT_THRESHOLD = "15";
        public const string DEFAULT_AVERAGINGSIZE = "3";
        public const string DEFAULT_DIAGNOSTIC = "10";
        public const string DEFAULT_NOISETHRESHOLD = "5";
    }
}
