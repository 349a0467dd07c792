/*
 * Holds numeric format strings for one, two or three decimal places, where TEST_RESULT_FORMAT
 * matches the three-place one. It also holds a helper that strips the characters : ? * \ / [ ]
 * from a sheet name.
 */
using System;
using System.Collections.Generic;

namespace DataAnalysisModule
{
    public static class SignatureStringUtil
    {
        public const string TEST_RESULT_FORMAT = "{0:F3}";
        public const string TEST_RESULT_FORMAT_DEC3 = "{0:F3}";
        public const string TEST_RESULT_FORMAT_DEC2 = "{0:F2}";
        public const string TEST_RESULT_FORMAT_DEC1 = "{0:F1}";

        /// <summary>
        /// Every occurrence is removed, not just the first: "Q1/Q2 [draft]" becomes "Q1Q2 draft".
        /// </summary>
        public static string FilterExcelSheetName(string sheetName)
        {
            foreach (char ch in new char[] { ':', '?', '*', '\\', '/', '[', ']' })
            {
                int index = sheetName.IndexOf(ch);
                while (index != -1)
                {
                    sheetName = sheetName.Remove(index, 1);
                    index = sheetName.IndexOf(ch);
                }
            }
            return sheetName;
        }
    }
}
