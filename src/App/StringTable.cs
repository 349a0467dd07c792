using DataAnalysisModule;

namespace App.Text
{
    /// <summary>
    /// Registry keys InstallDetector looks up, returned from InstallKeys.
    /// </summary>
    public static class StringTable
    {
        /// <summary>HKEY_CLASSES_ROOT key of the spreadsheet file kind.</summary>
        public static string StringAt63()
        {
            return InstallKeys.SpreadsheetFileKey;
        }

        /// <summary>HKEY_CLASSES_ROOT key of the PDF file kind.</summary>
        public static string StringAt651()
        {
            return InstallKeys.PdfFileKey;
        }

        /// <summary>Child key present when a program is registered for the file kind.</summary>
        public static string StringAt652()
        {
            return InstallKeys.RegisteredProgramsKey;
        }
    }
}

namespace DataAnalysisModule
{
    /// <summary>
    /// Registry keys under HKEY_CLASSES_ROOT that tell whether a program for a file kind is
    /// installed: the file extension key and its list of registered programs.
    /// </summary>
    public static class InstallKeys
    {
        public const string SpreadsheetFileKey = ".xlsx";
        public const string PdfFileKey = ".pdf";
        public const string RegisteredProgramsKey = "OpenWithProgids";
    }
}
