/*
 * Creates the flying object for the fly progress: a coins control built through the UI control
 * factory and placed at the reel position of the source icon. The origin and target transforms
 * passed to CreateAsync are not read here, so only the icon decides where the object starts.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Slot.Slot237.Progress;
using TelmeRia.Slot.Slot.Slot237.Progress.Resources;
using Monosyne.Models;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot281.Progress
{
	public class Slot281FlyProgressFactory : ISlot237FlyProgressFactory
	{
		private readonly IReelEngine _reelEngine;
		private readonly SlotUiControlFactory _slotUiControlFactory;

		public Slot281FlyProgressFactory(IReelEngine reelEngine, SlotUiControlFactory slotUiControlFactory)
		{
			_reelEngine = reelEngine;
			_slotUiControlFactory = slotUiControlFactory;
		}

		public async Task<IFlyObjectControl> CreateAsync(IconIndex icon, TransformModel origin, TransformModel target, CancellationToken token)
		{
			CoinsFlyObjectControl coinsFlyObjectControl = await _slotUiControlFactory.CreateAndInitializeAsync<CoinsFlyObjectControl>(token);
			TelmeRia.Shared.Utils.ThrowCanceledIfNull(coinsFlyObjectControl);
			// Positioning happens after creation and initialization, so the control starts on the
			// reel cell of the icon it was created for.
			coinsFlyObjectControl.SetPosition(_reelEngine.GetIconPositionOnReels(icon));
			return coinsFlyObjectControl;
		}
	}
}
