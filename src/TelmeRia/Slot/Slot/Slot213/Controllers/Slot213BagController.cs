/*
 * Passes bag commands on to the BagUiModel given to Initialize, including Dispose. Every call is
 * null-conditional, so any call made before Initialize does nothing.
 */
using TelmeRia.Slot.Slot.Slot213.Models;
using System;

namespace TelmeRia.Slot.Slot.Slot213.Controllers
{
	class Slot213BagController : IDisposable
	{
		private BagUiModel _bagUiModel;

		public void Initialize(BagUiModel bag)
		{
			_bagUiModel = bag;
		}

		public void ChangeBagSize(int bagSize)
		{
			_bagUiModel?.ChangeBagSize(bagSize);
		}

		public void RunCollectRockAnimation(int state)
		{
			_bagUiModel?.RunCollectRockAnimation(state);
		}

		public void RecoveryBagState(int state)
		{
			_bagUiModel?.SetStateWithoutAnimation(state);
		}

		public void Dispose()
		{
			_bagUiModel?.Dispose();
		}
	}
}
