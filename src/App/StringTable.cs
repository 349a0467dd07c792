using DataAnalysisModule;

namespace App.Text
{
    /// <summary>
    /// Registry keys InstallDetector looks up, returned from AppConst.
    /// </summary>
    public static class StringTable
    {
        /// <summary>HKEY_CLASSES_ROOT key of the spreadsheet file kind.</summary>
        public static string StringAt63()
        {
            return AppConst.SpreadsheetFileKey;
        }

        /// <summary>HKEY_CLASSES_ROOT key of the PDF file kind.</summary>
        public static string StringAt651()
        {
            return AppConst.PdfFileKey;
        }

        /// <summary>Child key present when a program is registered for the file kind.</summary>
        public static string StringAt652()
        {
            return AppConst.RegisteredProgramsKey;
        }
    }
}
