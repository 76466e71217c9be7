namespace Browser.Ng
{
	/// <summary>
	/// Opens an address outside the app, in the device's own browser.
	/// </summary>
	public interface IExternalBrowser
	{
		void Open(string url);
	}
}
