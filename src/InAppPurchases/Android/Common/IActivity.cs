namespace InAppPurchases.Android.Common
{
	/// <summary>
	/// Gives the billing code the activity that hosts the store's purchase screens.
	/// </summary>
	public interface IActivity
	{
		global::Android.App.Activity Activity { get; }
	}
}
