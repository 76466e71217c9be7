namespace TelmeRia.Shared.Slot.Components.FallenIcons
{
	using System.Collections.Generic;

	using TelmeRia.Core.BaseGame;
	using TelmeRia.Slot;

	using Monosyne.Ext;

	/// <summary>
	/// Record that contains removed and moved icons of view reels
	/// </summary>
	public class FallenIconsItemModel
	{
		/// <summary>
		/// Source icons indexes
		/// </summary>
		public List<List<int>> InitialViewReels { get; }

		/// <summary>
		/// Flag for checking removed icons
		/// </summary>
		public bool HasRemovedIcons => this.RemovedIcons.IsNullOrEmpty() == false;

		/// <summary>
		/// Flag for checking moved icons
		/// </summary>
		public bool HasMovedIcons => this.MovedIcons.IsNullOrEmpty() == false;

		/// <summary>
		/// Moved icons to position on view reels
		/// </summary>
		public IList<FallenIconMovement> MovedIcons { get; } = new List<FallenIconMovement>();

		/// <summary>
		/// Removed icons with position on view reels
		/// </summary>
		public IList<IconIndex> RemovedIcons { get; } = new List<IconIndex>();

		/// <summary>
		/// Consttructor
		/// </summary>
		/// <param name="viewReels">View reels</param>
		/// <param name="removedIcons">Removed icons</param>
		public FallenIconsItemModel(List<List<int>> viewReels, IList<int> removedIcons)
		{
			this.InitialViewReels = viewReels;

			// Removed icons all sit on the top line of their reel, taken from the first reel's
			// height; an empty reel list throws here.
			var topLineIndex = this.InitialViewReels[0].Count - 1;

			// Entry i of removedIcons belongs to reel i, so the list must not be longer than the
			// reel count.
			for (int i = 0; i < removedIcons.Count; i++)
			{
				this.RemovedIcons.Add(new IconIndex(
					i,
					topLineIndex,
					removedIcons[i],
					isAnimated: true));
			}
		}

		/// <summary>
		/// Adds moving icon with position to current empty place and created after
		/// </summary>
		/// <param name="sourcePosition">Source position index</param>
		/// <param name="targetPosition">Target position index</param>
		public void AddMovement(int sourcePosition, int targetPosition)
		{
			// Positions are flat indexes into the view reels, converted to reel and line here.
			var sourceIndex = this.InitialViewReels.GetIndex(sourcePosition);
			var targetIndex = this.InitialViewReels.GetIndex(targetPosition);

			// The icon id is read from the source cell of the initial reels, so the recorded id is
			// the icon before any movement.
			this.MovedIcons.Add(new FallenIconMovement
			(
				sourceIndex.DrawableIndex,
				new Monosyne.Point(sourceIndex.Reel, sourceIndex.Line),
				new Monosyne.Point(targetIndex.Reel, targetIndex.Line)
			));
		}
	}
}
