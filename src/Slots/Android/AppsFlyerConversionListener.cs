/*
 * Bridges the AppsFlyer SDK's Java conversion callbacks to C# events; deriving from
 * Java.Lang.Object lets the instance be handed to the SDK as a Java listener. Each callback does
 * nothing when no handler is subscribed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;

using Com.Appsflyer;

using Java.Lang;

using Object = Java.Lang.Object;

namespace Slots.Android
{
	public class AppsFlyerConversionListener : Object, IAppsFlyerConversionListener
	{
        public event Action<IDictionary<string, string>> ConversionDataSuccess;
        public event Action<string> ConversionDataFail;

        public event Action<IDictionary<string, string>> AppOpenAttribution;
        public event Action<string> AttributionFailure;

        public void OnAppOpenAttribution(IDictionary<string, string> paramMap)
        {
            AppOpenAttribution?.Invoke(paramMap);
        }

        public void OnAttributionFailure(string paramString)
        {
            AttributionFailure?.Invoke(paramString);
        }

        public void OnConversionDataFail(string paramString)
        {
            ConversionDataFail?.Invoke(paramString);
        }

	    public void OnConversionDataSuccess(IDictionary<string, Object> paramMap)
	    {
	        // The SDK delivers Java objects as values; each is flattened to its ToString text, and
	        // null values stay null.
	        var converted = paramMap.ToDictionary(
	            pair => pair.Key,
	            pair => pair.Value?.ToString());

	        ConversionDataSuccess?.Invoke(converted);
	    }
    }
}
