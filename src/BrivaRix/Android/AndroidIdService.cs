/*
 * Builds the device identifiers sent with authorization requests. The constructor makes sure a
 * GUID is stored in the user settings. GetUdid picks one source, prefixes it with "1", "2" or "3"
 * and caches the result for the life of the object.
 */
using System;
using Slots.Common;
using Slots.Common.API.Model.UserService;
using Slots.Common.DeviceInfo;
using XLog;

using Context = Android.Content.Context;
using Settings = Android.Provider.Settings;

namespace BrivaRix.Android
{
	public class AndroidIdService : IIdService
	{
		static readonly Logger Log = XLog.LogManager.Default.GetLogger(typeof(AndroidIdService).Name);

		const string BlackListSerialNumber = "0123456789abcdef";
		const string BlackListAndroidId = "9774d56d682e549c";

		readonly ILantavexDeviceInfo _deviceInfo;

		readonly UserSettings _userSettings;
		readonly Context _context;
		string _udid;

		string SERIAL_NO = "1";
		string ANDROID_ID = "2";
		string GENERATED_ID = "3";
		
		public AndroidIdService(ILantavexDeviceInfo deviceInfo, UserSettings userSettings, Context context)
		{
			_deviceInfo = deviceInfo;
			_userSettings = userSettings;
			_context = context;

			if (_userSettings.Guid == null)
			{
				_userSettings.Guid = Guid.NewGuid().ToString();
			}
		}

		public void InitializeAuthRequest(InstallationTrackingParametersRequestPart request)
		{
			request.macAddress = _deviceInfo.MacAddress;
			request.udid = GetUdid();
			request.guid = _userSettings.Guid;
			// This is the raw Android ID without a prefix, read again on every call and never
			// cached.
			request.androidId = GetNativeUdid();

			var advertisingId = _deviceInfo.GetAdvertisingId();

			// When no advertising ID is available, the request's advertiserId field is left as it
			// was.
			if (advertisingId != null)
				request.advertiserId = advertisingId;
		}

		public  string GetUdid()
		{
			if (_udid == null)
			{
				var androidDeviceId = Settings.Secure.GetString(
					_context.ContentResolver, Settings.Secure.AndroidId);
				var serialNo = global::Android.OS.Build.Serial;
				// A serial must be at least 10 characters and must not match the blacklist,
				// compared in lower case. For example, serial "R58M12345AB" gives "1R58M12345AB".
				// A too-short or blacklisted serial falls through to the Android ID, and then to
				// "3" plus the stored GUID.
				if (!string.IsNullOrEmpty(serialNo) && serialNo.Length >= 10 && serialNo.ToLower() != BlackListSerialNumber)
				{
					_udid = SERIAL_NO + serialNo;
				}
				else if (!string.IsNullOrEmpty(androidDeviceId) && androidDeviceId.Length >= 10 && androidDeviceId != BlackListAndroidId)
				{
					_udid = ANDROID_ID + androidDeviceId;
				}
				else
				{
					_udid = GENERATED_ID + _userSettings.Guid;
				}
			}
			return _udid;
		}

		public string GetNativeUdid()
		{
			return Settings.Secure.GetString(_context.ContentResolver, Settings.Secure.AndroidId);
		}
	}
}
