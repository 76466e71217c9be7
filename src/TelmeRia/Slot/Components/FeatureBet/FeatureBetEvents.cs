namespace TelmeRia.Slot.Components.FeatureBet
{
	/// <summary>
	/// Container for the feature-bet message types.
	/// </summary>
	public class FeatureBetEvents
	{
		public class Enable
		{
			public bool IsEnabled { get; }

			public Enable(bool value)
			{
				IsEnabled = value;
			}
		}

		/// <summary>
		/// Filled when Feature bet id was changed.
		/// </summary>
		public class BetChanged
		{
		}
	}
}
