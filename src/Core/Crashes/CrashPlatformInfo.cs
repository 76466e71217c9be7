/*
 * Holds the details that PlatformInfoWriter copies into each crash log; every property except
 * ApplicationStartDate goes into the device block.
 */
using System;

namespace Core.Crashes
{
    /// <summary>
    /// The application and device a crash report comes from.
    /// </summary>
    public class CrashPlatformInfo
    {
        public string AppPackageName { get; set; }
        public string AppVersion { get; set; }
        /// <summary>
        /// Written to the log as appBuild, while AppVersion becomes appVersion.
        /// </summary>
        public string AppVersionName { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string OsPlatform { get; set; }
        /// <summary>
        /// Written as osApiLevel, next to OsVersion as osVersion.
        /// </summary>
        public string OsVersionKey { get; set; }
        public string OsVersion { get; set; }
        public string Architecture { get; set; }
        public string SdkName { get; set; }
        public string SdkVersion { get; set; }
        public string GitInfo { get; set; }
        public DateTime ApplicationStartDate { get; set; }
    }
}
