/*
 * Lazily created singleton around Firebase setup and token lookup. Register initializes the
 * Firebase app from a context. GetToken requests a token for a sender under the "FCM" scope and
 * returns an empty string on any exception, so callers get an empty string rather than an error.
 */
using XLog;

namespace ZALVETIA.Android.Common.Notifications.Remote
{
	public class FirebaseCloudMessaging
	{
		#region Constants

		private const string FirebaseScope = "FCM";

		#endregion

		#region Classes

		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(FirebaseCloudMessaging));

		#endregion

		#region Instance

		private static FirebaseCloudMessaging _instance;

		private FirebaseCloudMessaging()
		{
		}

		public static FirebaseCloudMessaging Instance
		{
			get
			{
				// The instance is created on first access, with no lock around the check.
				if (_instance == null)
				{
					_instance = new FirebaseCloudMessaging();
				}

				return _instance;
			}
		}

		#endregion

		public void Register(global::Android.Content.Context context)
		{
			Log.Info($"Register with context {context.GetHashCode()}");

			Firebase.FirebaseApp.InitializeApp(context);
		}

		public string GetToken(string senderId)
		{
			Log.Info($"GetToken");
			try
			{
				return Firebase.Iid.FirebaseInstanceId.Instance.GetToken(senderId, FirebaseScope);
			}
			catch (System.Exception e)
			{
				Log.Error("Failed to fetch Firebase token", e);
				// The failure is logged, and an empty string is returned instead of throwing.
				return string.Empty;
			}
		}
	}
}
