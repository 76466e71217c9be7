// Stands in for Android.Content.PM.PackageInfoFlags: what to tell of a package.
using System;

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
        MetaData = 128,
        MatchDefaultOnly = 65536,
    }
}
