/*
 * Builds parallel animation actions for the overlay rock icons by asking the icons animation
 * provider for one action per icon. Landing and update batches also carry a sound action. Recovery
 * and blow batches play no sound. The sound players are public properties and are read only when
 * the actions run, so they can be assigned after construction.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.SlotCommon.Slot213;
using TelmeRia.Slot.Slot.Slot199.Components;
using TelmeRia.Slot.Slot.Slot199.Models;
using TelmeRia.Slot.Slot.Slot213.Models;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot213.Controllers
{
	class Slot213OverlayIconsAnimationController
	{
		private readonly IIconsAnimationProvider _iconsAnimationProvider;
		private readonly Slot213RegularConfig _slotConfig;

		public SoundPlayerNode StoneLandingSound { get; set; }
		public SoundPlayerNode StoneSound { get; set; }

		public Slot213OverlayIconsAnimationController(IIconsAnimationProvider iconsAnimationProvider, Slot213RegularConfig slotConfig)
		{
			_iconsAnimationProvider = iconsAnimationProvider;
			_slotConfig = slotConfig;
		}

		public AbstractIntervalAction GetLandingIconsAction(IList<OverlayIconModelWithState> landingIconModels)
		{
			// An empty landing batch returns a zero-length empty action, so no landing sound
			// plays.
			if (landingIconModels.Count == 0)
				return new EmptyIntervalAction(0);

			// The sound action goes into the same parallel set as the icon actions, so it starts
			// together with them.
			var sequence = new List<AbstractIntervalAction> { new FuncIntervalAction(() => { StoneLandingSound.Play(); }) };
			sequence.AddRange(landingIconModels.Select(iconModel => _iconsAnimationProvider.GetLandingIconAction(iconModel, iconModel.State)));

			return new ParallelInterval(sequence);
		}

		public AbstractIntervalAction GetUpdateIconsAction(IList<OverlayIconModelWithState> modelsToUpdate)
		{
			var sequence = new List<AbstractIntervalAction>();
			sequence.AddRange(modelsToUpdate.Select(iconModel => _iconsAnimationProvider.GetAppearIconAction(iconModel, iconModel.State)));

			// The stone sound is added only when at least one icon changed, so an empty update
			// yields a silent, empty parallel action.
			if (sequence.Count > 0)
				sequence.Add(new FuncIntervalAction(() => { StoneSound.Play(); }));

			return new ParallelInterval(sequence);
		}

		public AbstractIntervalAction GetRecoveryIconsAction(IList<OverlayIconModelWithState> modelsToRestore)
		{
			return new ParallelInterval(modelsToRestore.Select(iconModel => _iconsAnimationProvider.GetRecoveryIconAction(iconModel, iconModel.State)).ToList());
		}

		public AbstractIntervalAction GetIconsToBlow(IList<OverlayIconModel> modelsToBlow)
		{
			// Every blown icon plays the appear action with the config's DestroyRockState instead
			// of its own stored state.
			return new ParallelInterval(modelsToBlow.Select(iconModel => _iconsAnimationProvider.GetAppearIconAction(iconModel, _slotConfig.DestroyRockState)).ToList());
		}
	}
}
