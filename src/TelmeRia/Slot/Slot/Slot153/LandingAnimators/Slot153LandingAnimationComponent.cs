/*
 * Creates a Slot153BonusCashLandingAnimator for the given engine, watching the configured
 * bonus-cash icons. The returned parameter array lists the values in the order of that animator's
 * constructor parameters, with the config placed just before the icon ids.
 */
using TelmeRia.Core;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot153.LandingAnimators;
using TelmeRia.Slot.SlotCommon.Slot153;
using Monosyne.Components;
using ReelsEngine;
using Slots.Common.Utils;
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot153.LandingAnimators
{
	internal class Slot153LandingAnimationComponent : BaseLandingAnimationComponent<Slot153BonusCashLandingAnimator>
	{
		private readonly Slot153Config _slotConfig;

		public Slot153LandingAnimationComponent(int engineIndex, bool playLandingAfterStopPressed, Slot153Config slotConfig)
			: base(engineIndex.GetArray<int>(), playLandingAfterStopPressed, slotConfig.BonusGameCashIcons)
		{
			_slotConfig = slotConfig;
		}

		protected override object[] GetParameters(
			ReelEngine reelEngine, int engineIndex, int gameSubTypeId,
			Func<List<List<int>>> viewReelsGetter, GameComponent soundsScene,
            IIconModel iconModel, bool playLandingAfterStopPressed, int[] iconsIds)
		{
			// soundsScene and iconModel are not passed on to the animator.
			return new object[]
			{
				reelEngine,
				engineIndex,
				gameSubTypeId,
				viewReelsGetter,
				playLandingAfterStopPressed,
				_slotConfig,
				iconsIds
			};
		}
	}
}
