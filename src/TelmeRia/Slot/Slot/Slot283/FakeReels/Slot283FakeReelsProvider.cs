/*
 * Supplies fake reel lists by handing each request straight to Slot283FakeReelsCalculator; the
 * provider holds no state beyond that reference.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.FakeReels;
using Monosyne.Components;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot283.FakeReels
{
	internal class Slot283FakeReelsProvider: IFakeReelsProvider
	{
		private readonly Slot283FakeReelsCalculator _fakeReelsCalculator;

		public Slot283FakeReelsProvider(Slot283FakeReelsCalculator fakeReelsCalculator)
		{
			_fakeReelsCalculator = fakeReelsCalculator;
		}

		public List<List<int>> GetFakeReels()
		{
			return _fakeReelsCalculator.GetFakeReels();
		}
	}
}
