// Stands in for the AppsFlyer SDK's IAppsFlyerConversionListener: told of the install's attribution data.
using System.Collections.Generic;

namespace Com.Appsflyer
{
    public interface IAppsFlyerConversionListener : Android.Runtime.IJavaObject
    {
        void OnAppOpenAttribution(IDictionary<string, string> paramMap);

        void OnAttributionFailure(string paramString);

        void OnConversionDataFail(string paramString);

        void OnConversionDataSuccess(IDictionary<string, Java.Lang.Object> paramMap);
    }
}
