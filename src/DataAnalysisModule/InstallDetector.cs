/*
 * Checks whether software is registered by looking in HKEY_CLASSES_ROOT for a key named by the
 * string table and, under it, a child key also taken from the string table. It returns true only
 * when both exist. IsPdfInstalled and IsExcelInstalled just pass their key names to
 * IsKeyInstalled.
 */
using App.Text;
using Microsoft.Win32;

namespace DataAnalysisModule
{
    public class InstallDetector
    {
        public static bool IsPdfInstalled()
        {
            return IsKeyInstalled(StringTable.StringAt651());
        }

        public static bool IsExcelInstalled()
        {
            return IsKeyInstalled(StringTable.StringAt63());
        }

        public static bool IsKeyInstalled(string softwareKey)
        {
            using (RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey(softwareKey))
            {
                if (registryKey == null)
                {
                    return false;
                }
                using (RegistryKey childKey = registryKey.OpenSubKey(StringTable.StringAt652()))
                {
                    if (childKey == null)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
    }
}
