/*
 * Prepares the icon enumerator with spun and initial reels. It changes the initial reels through
 * Slot99Builder.ChangeIcons when the start response shows free spins remaining.
 */
using System.Collections.Generic;
using TelmeRia.PririTix.Components;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot99
{
	internal class Slot99GameConfigIconEnumeratorComponent : GameConfigIconEnumeratorComponent
	{
		public Slot99GameConfigIconEnumeratorComponent()
			: base(null)
		{
		}

		protected override void PrepareEnumerator()
		{
			_iconEnumerator.SetSpinedReels(GetSpinedReels);
			// The change is made before SetInitialReels, so the enumerator receives modified
			// reels.
			List<List<int>> initialReels = GetInitialReels;
			if (_responseWrapper.REStartGameResponse.CurrentFreeSpins > 0)
			{
				Slot99Builder.ChangeIcons(initialReels);
			}
			_iconEnumerator.SetInitialReels(initialReels);
		}
	}
}
