/*
 * Shows a page in a dialog and turns the dialog into a task: each navigation the web view offers
 * goes through one callback, which sends addresses matching an external mask to the external
 * browser, completes the task with an exit address and closes the dialog, and lets any other
 * address load in place; cancelling the dialog completes the task with null.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Webkit;
using Browser.Ng.Dialogs;

namespace Browser.Ng.Android
{
	/// <summary>
	/// Shows the page in a web view inside a dialog over the activity. Addresses that match the
	/// options' external masks go to the external browser and the dialog stays.
	/// </summary>
	public class AndroidBrowserPlatformService : IBrowserPlatformServices
	{
		private readonly Activity _activity;
		private readonly IExternalBrowser _externalBrowser;

		public AndroidBrowserPlatformService(Activity activity, IExternalBrowser externalBrowser)
		{
			_activity = activity;
			_externalBrowser = externalBrowser;
		}

		public Task<string> ShowDialog(string url, BrowserDialogOptions options, Func<string, bool> isExitUrl)
		{
			var result = new TaskCompletionSource<string>();
			var webView = new WebView(_activity);
			// Declared before the client so the callback can capture it; it is assigned before
			// Show and LoadUrl, so it is set by the time a navigation calls back.
			AlertDialog dialog = null;
			webView.SetWebViewClient(new ExitWatchingClient(address =>
			{
				// Masks are checked first, so an address matching both a mask and the exit test
				// goes outside and the task stays pending.
				if (options?.ExternalUrlMasks != null && options.ExternalUrlMasks.Any(mask => mask.IsMatch(address)))
				{
					_externalBrowser.Open(address);
					return true;
				}

				if (!isExitUrl(address))
				{
					return false;
				}

				dialog.Dismiss();
				result.TrySetResult(address);
				return true;
			}));

			dialog = new AlertDialog.Builder(_activity)
				.SetView(webView)
				.SetCancelable(true)
				.SetOnCancelListener(new CancelListener(() => result.TrySetResult(null)))
				.Create();
			dialog.Show();
			webView.LoadUrl(url);
			return result.Task;
		}

		private sealed class ExitWatchingClient : WebViewClient
		{
			private readonly Func<string, bool> _overrideLoading;

			public ExitWatchingClient(Func<string, bool> overrideLoading)
			{
				_overrideLoading = overrideLoading;
			}

			public override bool ShouldOverrideUrlLoading(WebView view, string url)
			{
				return _overrideLoading(url);
			}
		}

		private sealed class CancelListener : Java.Lang.Object, IDialogInterfaceOnCancelListener
		{
			private readonly Action _cancelled;

			public CancelListener(Action cancelled)
			{
				_cancelled = cancelled;
			}

			public void OnCancel(IDialogInterface dialog)
			{
				_cancelled();
			}
		}
	}
}
