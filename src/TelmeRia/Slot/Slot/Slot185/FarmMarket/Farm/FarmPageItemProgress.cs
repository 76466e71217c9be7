namespace TelmeRia.Slot.Slot.Slot185.FarmMarket.Farm
{
	/// <summary>
	/// NoProgress is -1, so a crop that was just bought has value 0.
	/// </summary>
	public enum FarmPageItemProgress
	{
		/// <summary>
		/// Represents value when we don't have crop progress
		/// </summary>
		NoProgress = -1,

		/// <summary>
		/// Crop has just been bought
		/// </summary>
		Initial,

		/// <summary>
		/// Crop is growing
		/// </summary>
		Growing,

		/// <summary>
		/// Crop is ready to be cropped
		/// </summary>
		ReadyToCrop
	}
}
