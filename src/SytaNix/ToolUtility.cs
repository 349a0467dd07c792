using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;

namespace SytaNix
{
    /// <summary>
    /// Number parsing that does not depend on the thread culture, text-map lookups and the
    /// decoding of the host's compressed text map.
    /// </summary>
    public static class ToolUtility
    {
        /// <summary>
        /// Parses a number written with "." as decimal separator; invalid text throws.
        /// </summary>
        public static float FloatCultureParse(string value)
        {
            return float.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same as FloatCultureParse(string), but reports failure instead of throwing.
        /// </summary>
        public static bool FloatCultureParse(string value, out float result)
        {
            return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
        }

        public static float[] ConvertCulturefloatArray(string[] values)
        {
            return Array.ConvertAll(values, FloatCultureParse);
        }

        /// <summary>
        /// Looks up key + suffix in ViewDiagResult.m_TextMap, then key alone; without either the
        /// key itself is the text.
        /// </summary>
        public static string TranslateString(string key, string suffix)
        {
            string text;
            if (!ViewDiagResult.m_TextMap.TryGetValue(key + suffix, out text) && !ViewDiagResult.m_TextMap.TryGetValue(key, out text))
            {
                text = key;
            }
            return text;
        }

        /// <summary>
        /// Decodes the text map a host passes to IDiagCtrl.UpdateCtrlTexts: Base64 of the GZip of
        /// UTF-8 text holding one "key\tvalue" entry per line. Lines without a tab are skipped and
        /// a repeated key keeps its last value.
        /// </summary>
        public static Dictionary<string, string> DecompressionString(string compressed)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            using (GZipStream zip = new GZipStream(new MemoryStream(Convert.FromBase64String(compressed)), CompressionMode.Decompress))
            using (StreamReader reader = new StreamReader(zip, Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int tab = line.IndexOf('\t');
                    if (tab >= 0)
                    {
                        map[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                }
            }
            return map;
        }
    }

    public static class OpenFileHelper
    {
        /// <summary>
        /// Opens the file with the program the system associates with it. When that fails the
        /// message is shown here, so the caller's own error report covers only its own work.
        /// </summary>
        public static void OpenFilePath(string path, string failureMessage)
        {
            try
            {
                Process.Start(path);
            }
            catch (Exception)
            {
                MessageBox.Show(failureMessage);
            }
        }
    }
}
