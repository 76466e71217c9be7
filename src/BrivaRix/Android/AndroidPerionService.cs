/*
 * Connects the shared ad-exchange service base to the Lightbox SDK singleton on Android. Every
 * override returns at once when IsPerionEnabled is false in the global client settings. When it is
 * true, Initialize starts the SDK with the application context and the app key.
 */
using Slots.Common.AdExchange;
using Com.Perion.Lightbox;
using Monosyne.Platform.Android;
using Slots.Common.DeviceInfo;
using Slots.Common;
using Slots.Common.Config;
using System.Collections.Generic;

namespace BrivaRix.Android
{
	public class AndroidPerionService : PerionServiceBase
	{
		private LightboxOpenSDK _perion;
		private AndroidActivity _activity;
		const string _appKey = "YOUR_PERION_APP_KEY";

		public AndroidPerionService(AndroidActivity activity, IKeyValueStorage keyValueStorage, ILantavexDeviceInfo deviceInfo, UserSettings userSettings,
			DynamicConfig dynamicConfig, GlobalClientSettings globalClientSetting)
			: base(keyValueStorage, deviceInfo, userSettings, dynamicConfig, globalClientSetting)
		{
			// The SDK instance is taken at construction whether or not the feature is enabled; the
			// flag only controls the calls made on it.
			_perion = LightboxOpenSDK.Instance;
			_activity = activity;
		}

		public override void Initialize()
		{
			if (!_globalClientSettings.IsPerionEnabled)
			{
				return;
			}

			_perion.Initialize(_activity.ApplicationContext, _appKey);
		}

		public override void ReportInAppPurchaseWithCurrency(string currencyType, double amount, string productId, string title, string itemDescription)
		{
			if (!_globalClientSettings.IsPerionEnabled)
			{
				return;
			}
		}

		public override void LogEvent(string eventName, Dictionary<string, string> parameters)
		{
			if (!_globalClientSettings.IsPerionEnabled)
			{
				return;
			}
		}
	}
}
