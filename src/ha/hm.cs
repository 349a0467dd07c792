using System;
using DataAnalysisModule;

namespace ha
{
    /// <summary>
    /// Product string table. Each member returns the project constant its callers compare with or
    /// read by.
    /// </summary>
    public static class hm
    {
        /// <summary>Prog id of this module, as ConversionUtil.ConvertFrom compares it.</summary>
        public static string A() { return InstrumentNo.progID; }

        /// <summary>Signature types (SignatureResultEntry).</summary>
        public static string Ck() { return ConversionUtil.SigType_Step; }
        public static string CL() { return ConversionUtil.SigType_Ramp; }
        public static string Cl() { return ConversionUtil.SigType_Ext; }

        /// <summary>Setting name of the comment line.</summary>
        public static string Cr() { return AppConst.CommentSettingName; }

        /// <summary>Tooltip line ends after the label and after the settings.</summary>
        public static string FV() { return string.Empty; }
        public static string Fx() { return string.Empty; }

        /// <summary>Trend data sets, and relative to one: its set points and its points.</summary>
        public static string FS() { return TagValue.TREND_DATA_SET_ELEMENT; }
        public static string Fs() { return DictionaryTag.SET_POINTS_ELEMENT; }
        public static string di() { return AppConst.APSignatureNodePointsNodeName; }

        /// <summary>Trend data set attributes: step length and start/end set point.</summary>
        public static string FT() { return DictionaryTag.TOTAL_TIME_ATTRIBUTE; }
        public static string dJ() { return DictionaryTag.START_SIGNAL_ATTRIBUTE; }
        public static string dK() { return DictionaryTag.END_SIGNAL_ATTRIBUTE; }

        /// <summary>The pressure unit attribute of the settings.</summary>
        public static string eD() { return DictionaryTag.PRESSURE_UNIT; }

        /// <summary>Log switch value of an unchecked log box: the logger writes otherwise.</summary>
        public static string cR() { return CommonStringUtil.ZERO; }

        /// <summary>Log file and the separators of a log entry.</summary>
        public static string ct() { return AppConst.AnalysisLogFile; }
        public static string cI() { return AppConst.LogTitleSeparator; }
        public static string cr() { return Environment.NewLine; }
        public static string cS() { return DictionaryTag.COMMA; }
        public static string cs() { return Environment.NewLine; }
        public static string cT() { return Environment.NewLine; }
    }
}
