/*
 * Copies a CrashPlatformInfo into a crash log that CrashCollector has already started, before the
 * report is saved.
 */
using Newtonsoft.Json.Linq;

namespace Core.Crashes
{
    /// <summary>
    /// Writes the platform info into a crash log: the launch time and the "device" block.
    /// </summary>
    public class PlatformInfoWriter
    {
        readonly CrashPlatformInfo _info;

        public PlatformInfoWriter(CrashPlatformInfo info)
        {
            _info = info;
        }

        public void Write(JObject log)
        {
            // Sets the keys by index, so a log that already has them is overwritten, not extended.
            log["appLaunchTimestamp"] = _info.ApplicationStartDate;
            // Unset properties are stored as JSON nulls rather than left out, so every log carries
            // the same device keys.
            log["device"] = new JObject
            {
                ["appNamespace"] = _info.AppPackageName,
                ["appVersion"] = _info.AppVersion,
                ["appBuild"] = _info.AppVersionName,
                ["oemName"] = _info.Manufacturer,
                ["model"] = _info.Model,
                ["osName"] = _info.OsPlatform,
                ["osApiLevel"] = _info.OsVersionKey,
                ["osVersion"] = _info.OsVersion,
                ["cpuArchitecture"] = _info.Architecture,
                ["sdkName"] = _info.SdkName,
                ["sdkVersion"] = _info.SdkVersion,
                ["gitInfo"] = _info.GitInfo
            };
        }
    }
}
