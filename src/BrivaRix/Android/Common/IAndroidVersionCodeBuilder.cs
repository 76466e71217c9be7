/*
 * Contract for building a version code string from a package's integer version code and an app
 * version.
 */
namespace BrivaRix.Android.Common
{
    public interface IAndroidVersionCodeBuilder
    {
        string GetVersionCode(int packageVersionCode, string appVersion);
    }
}
