/*
 * Returns the package version code as a decimal string.
 */
namespace BrivaRix.Android.Common
{
    public class AndroidVersionCodeBuilder : IAndroidVersionCodeBuilder
    {
        public string GetVersionCode(int packageVersionCode, string appVersion)
        {
            return packageVersionCode.ToString();
        }
    }
}
