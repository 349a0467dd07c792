// Stand-in for the host's device connection service, written for this project: it returns the tag and name the host sets.
using System;

namespace WelteRel
{
    /// <summary>
    /// The device the host is connected to. The host sets DeviceTag and DeviceName when it
    /// connects; the charts read them when they import that device's data.
    /// </summary>
    public static class DataAnalysisCommonWebSvc
    {
        /// <summary>Guid of a comment that belongs to no test.</summary>
        public static readonly string DefaultGuid = Guid.Empty.ToString();

        public static string DeviceTag { get; set; }

        public static string DeviceName { get; set; }

        public static string GetDeviceTagByCookie()
        {
            return DeviceTag;
        }

        public static string GetDeviceName()
        {
            return DeviceName;
        }
    }
}
