using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Browser.Ng.Dialogs
{
	/// <summary>
	/// How the browser dialog looks and which addresses leave it for the external browser.
	/// </summary>
	public class BrowserDialogOptions
	{
		public string CloseUrlPattern;
		public IReadOnlyList<Regex> ExternalUrlMasks;
		public float Margins;
		public float AspectRatio;
		public float DimAmount;
	}
}
