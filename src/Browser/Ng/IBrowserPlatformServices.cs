using System;
using System.Threading.Tasks;
using Browser.Ng.Dialogs;

namespace Browser.Ng
{
	/// <summary>
	/// Shows web pages in an in-app browser dialog.
	/// </summary>
	public interface IBrowserPlatformServices
	{
		/// <summary>
		/// Opens the dialog at url. Every address the page navigates to is passed to isExitUrl;
		/// the first one it accepts closes the dialog and is the result. Closing the dialog by hand
		/// gives null.
		/// </summary>
		Task<string> ShowDialog(string url, BrowserDialogOptions options, Func<string, bool> isExitUrl);
	}
}
