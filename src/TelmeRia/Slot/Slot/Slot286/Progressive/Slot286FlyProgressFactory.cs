/*
 * Creates the flying icon control for one reel icon. It chooses the sticky-icon resource by the
 * chest wild that owns the icon's drawable index and places the control at the icon's position on
 * the reels.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Slot.Slot237.Progress;
using TelmeRia.Slot.Slot.Slot237.Progress.Resources;
using Monosyne.Models;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot286.Progressive
{
	public class Slot286FlyProgressFactory : ISlot237FlyProgressFactory
	{
		private readonly Slot286ProgressiveConfig _chestConfig;
		private readonly IReelEngine _reelEngine;
		private readonly SlotUiControlFactory _slotUiControlFactory;

		public Slot286FlyProgressFactory(
			Slot286ProgressiveConfig chestConfig,
			IReelEngine reelEngine,
			SlotUiControlFactory slotUiControlFactory)
		{
			_chestConfig = chestConfig;
			_reelEngine = reelEngine;
			_slotUiControlFactory = slotUiControlFactory;
		}

		public async Task<IFlyObjectControl> CreateAsync(IconIndex icon, TransformModel origin, TransformModel target, System.Threading.CancellationToken token)
		{
			// Picks the first mapping whose list holds the index, so 42 gives key 15 and loads
			// icon_15. With no match, the default pair's key 0 is used.
			var chestIcon = _chestConfig.MappingIconIds.FirstOrDefault(i => i.Value.Contains(icon.DrawableIndex));
			var controlAtCanceled = await _slotUiControlFactory.CreateAndInitializeAsync<IconFlyObjectControl>(token, chestIcon.Key);
			Utils.ThrowCanceledIfNull(controlAtCanceled);
			controlAtCanceled.SetPosition(_reelEngine.GetIconPositionOnReels(icon));
			return controlAtCanceled;
		}
	}
}
