/*
 * Result of one overlay update: icons that just landed, icons whose state changed, icons to play
 * the destroy animation on, and root positions whose icons are due for removal. The constructor
 * keeps the lists as given and does not copy them.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot199.Models;

namespace TelmeRia.Slot.Slot.Slot213.Models
{
	class RocksOverlayAnimationIcons
	{
		public IList<OverlayIconModelWithState> LandingRockIcons { get; private set; }
		public IList<OverlayIconModelWithState> UpdatedRockIcons { get; private set; }
		public IList<OverlayIconModel> IconsToBlow { get; private set; }
		public IList<int> RockPositionsToDelete { get; private set; } 


		public RocksOverlayAnimationIcons(IList<OverlayIconModelWithState> landingIcons,
										  IList<OverlayIconModelWithState> updatedIcons,
										  IList<OverlayIconModel> iconsToBlow,
										  IList<int> positionsToDelete)
		{
			LandingRockIcons = landingIcons;
			UpdatedRockIcons = updatedIcons;
			IconsToBlow = iconsToBlow;
			RockPositionsToDelete = positionsToDelete;
		}
	}
}
