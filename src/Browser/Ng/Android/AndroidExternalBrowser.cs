using Android.Content;
using Android.Net;

namespace Browser.Ng.Android
{
	/// <summary>
	/// Hands the address to whatever app views it (the device's browser).
	/// </summary>
	public class AndroidExternalBrowser : IExternalBrowser
	{
		private readonly Context _context;

		public AndroidExternalBrowser(Context context)
		{
			_context = context;
		}

		public void Open(string url)
		{
			var intent = new Intent(Intent.ActionView, Uri.Parse(url));
			// The application context has no task of its own.
			intent.SetFlags(ActivityFlags.NewTask);
			_context.StartActivity(intent);
		}
	}
}
