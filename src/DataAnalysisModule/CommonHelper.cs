/*
 * Sets the calling thread's number formatting and UI text to the LanguageStr.EN culture, with "."
 * forced as the decimal separator; other threads keep their own culture.
 */
using System.Globalization;
using System.Threading;

namespace DataAnalysisModule
{
    public static class CommonHelper
    {
        public static void SetCurrentThreadCultureInfo()
        {
            CultureInfo info = new CultureInfo(LanguageStr.EN);
            info.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = info;
            Thread.CurrentThread.CurrentUICulture = info;
        }
    }
}
