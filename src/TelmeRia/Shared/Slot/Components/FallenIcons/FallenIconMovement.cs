namespace TelmeRia.Shared.Slot.Components.FallenIcons
{
	using TelmeRia.Core.BaseGame;
	
	using Monosyne;
	
	/// <summary>
	/// Move icon from position to position
	/// </summary>
	public struct FallenIconMovement
	{
		/// <summary>
		/// Source position
		/// </summary>
		public readonly Point Source;

		/// <summary>
		/// Target position
		/// </summary>
		public readonly Point Target;

		/// <summary>
		/// Icon id
		/// </summary>
		public readonly int IconId;

		/// <inheritdoc />
		public FallenIconMovement(int iconId, Point source, Point target)
		{
			this.IconId = iconId;
			this.Source = source;
			this.Target = target;
		}

		/// <summary>
		/// Return movement source as icon index
		/// </summary>
		/// <returns>Source as icon index</returns>
		public IconIndex ToIconIndex()
		{
			// Only the source cell and icon id are kept; the target is not part of the index, so
			// callers needing the landing cell must read Target.
			return new IconIndex(
				this.Source.X,
				this.Source.Y,
				this.IconId,
				isAnimated: true);
		}
	}
}
