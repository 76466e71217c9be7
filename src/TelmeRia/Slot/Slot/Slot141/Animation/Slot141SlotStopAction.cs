/*
 * Builds the reel-stop sequence for one engine of a multi-engine slot, stopping its reels one by
 * one in series. A reel's stop delay is lengthened when a jackpot icon sits on the reel just
 * before it, and reel 0 of a later engine counts as following the last reel of the previous
 * engine. The delay is never shorter than the longest landing-animator delay. The first engine
 * waits extra when a wild reel is found, and only the last rotating engine waits for the whole
 * slot to stop and ends the spin sounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot141.WildReel;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot141.Animation
{
	internal class Slot141SlotStopAction : SlotStopAction
	{
		private readonly int _engineIndex;

		private readonly IReadOnlyList<ReelEngine> _engines;

		private readonly MultiEngineResponseHolder _responseHolder;

		private readonly Slot141Config _slotConfig;

		private readonly IMultiIconsJackpotHelper _jackpotHelper;

		private readonly IReelFinder _reelFinder;

		private readonly bool _isLastRotationEngine;

		private readonly IList<ILandingAnimator> _landingAnimators;

		public Slot141SlotStopAction(IReadOnlyList<ReelEngine> engines, int engineIndex, MultiEngineResponseHolder responseHolder, List<List<int>> viewReels, ISpinConfig spinConfig, IAnticipationConfig anticipationConfig, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivator, Slot141Config slotConfig, IMultiIconsJackpotHelper jackpotHelper, IReelFinder reelFinder, IList<ILandingAnimator> landingAnimators)
			: base(engines[engineIndex], viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator)
		{
			_engines = engines;
			_engineIndex = engineIndex;
			_responseHolder = responseHolder;
			_slotConfig = slotConfig;
			_jackpotHelper = jackpotHelper;
			_reelFinder = reelFinder;
			_landingAnimators = landingAnimators;
			_isLastRotationEngine = MultiEngineUtils.IsLastRotationEngine(engines, engineIndex);
		}

		protected override AbstractIntervalAction Build()
		{
			// Lock flags and attempt counters are recreated on each build, one per anticipation
			// icon, so earlier spins leave no state behind.
			IsLocked = new bool[base.AnticipationConfig.AnticipationIcons.Length];
			AllAttempts = new int[base.AnticipationConfig.AnticipationIcons.Length];
			List<AbstractIntervalAction> list = new List<AbstractIntervalAction>();
			bool hasWildReel = _reelFinder.FindReels(TypeExtensions.ConvertToArray(15)).Count != 0;
			if (_engineIndex == 0 && hasWildReel)
			{
				list.Add(new EmptyIntervalAction(_slotConfig.WildReelStopDelay));
			}
			list.Add(new ReelStopSoundAction(base.Engine, base.Sounds.GetStopReelSound()));
			for (int i = 0; i < base.Engine.ReelConfig.ReelCount; i++)
			{
				ReelStopParams parameters = CollectParams(i);
				list.Add(CreateReelStopAction(i, parameters));
				list.Add(parameters.DisableAnticipatorAction);
			}
			if (_isLastRotationEngine)
			{
				// When a jackpot icon lands on the final reel, an extra pause of
				// SlotAfterStopDelay milliseconds comes before waiting for the slot to stop.
				if (_jackpotHelper.IsJackpotIconOnLastReel(base.ViewReels))
				{
					list.Add(new EmptyIntervalAction(0f)
					{
						DurationInMilliseconds = _slotConfig.SlotAfterStopDelay
					});
				}
				list.Add(new WaitForSlotStop(base.Engine));
				list.Add(new StopSoundAction(base.Sounds.GetReelAccelerationSound()));
				list.Add(new FadeStopSoundAction(base.Sounds.GetStartSpinSound()));
			}
			return new SeriesAction(list);
		}

		protected override AbstractIntervalAction CreateReelStopAction(int reel, ReelStopParams parameters)
		{
			// Example: a jackpot icon on reel 1 gives reel 2 the jackpot anticipation delay
			// instead of its collected delay; if that is 300 and a landing animator asks 500 for
			// this reel, 500 is used.
			int stopDelay = (IsJackpotInPreviousEngine(reel) || (reel != 0 && _jackpotHelper.IsJackpotIconOnReel(base.ViewReels, reel - 1))) ? _slotConfig.JackpotAnticipationReelStopDelay : parameters.Delay;
			int landingDelayForReel = GetLandingDelayForReel(_engineIndex, reel);
			int delay = Math.Max(stopDelay, landingDelayForReel);
			return new SingleReelStopAction(base.Engine, reel, base.ViewReels[reel], delay, parameters.ShowAnticipator, base.AnticipationConfig, parameters.AddAccelerationFromNextReel, base.Sounds, base.AnticipatorActivator);
		}

		private bool IsJackpotInPreviousEngine(int reel)
		{
			// Only reel 0 of an engine other than the first looks back, checking the previous
			// engine's last reel in the sub view reels from the response holder.
			return reel == 0 && _engineIndex != 0 && _jackpotHelper.IsJackpotIconOnReel(_responseHolder.SubViewReels[_engineIndex - 1], _engines[_engineIndex - 1].ReelConfig.ReelCount - 1);
		}

		private int GetLandingDelayForReel(int engineIndex, int reelIndex)
		{
			return _landingAnimators.Max((ILandingAnimator x) => x.GetDelayForReel(engineIndex, reelIndex));
		}
	}
}
