/*
 * Builds the reel stop sequence for one engine of Slot122's multi engine machine, with
 * anticipation state shared across engines through a Slot122AnticipationParameter. Each engine's
 * action counts success attempts into that shared object, and locks and stop anticipator actions
 * recorded there by one engine affect the others. Engines other than the last rotating one may add
 * reel ids to a force stop list when the wild feature is present. The last engine stops those
 * reels first, in parallel and without delay, then stops its remaining reels in order, waits for
 * the slot to stop and ends the spin sounds.
 */
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.SlotCommon.Slot122;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.MultiEngine;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot122.Actions
{
	internal class Slot122SlotStopAction : SlotStopAction
	{
		protected int[] SuccessAttempts;
		protected readonly Slot122AnticipationParameter _anticipationParameter;
		private readonly bool _isLastRotationEngine;
		private readonly int _engineIndex;
		private List<int> _forceStopReelsIds;
		private List<IconDescr> _wildIcons;
		private bool _isFreeSpins;
		/// <summary>
		/// The anticipation parameter and the force stop list come from the caller; ids added by
		/// earlier engines only take effect if the same list reaches the last rotating engine's
		/// action.
		/// </summary>
		internal Slot122SlotStopAction(IReadOnlyList<ReelEngine> engines, int engineIndex, List<List<int>> viewReels, ISpinConfig spinConfig, IAnticipationConfig anticipationConfig, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivator, Slot122AnticipationParameter anticipationParameter, List<int> forceStopReelsIds, List<IconDescr> wildIcons, bool isFreeSpins)
			: base(engines[engineIndex], viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator)
		{
      _isFreeSpins = isFreeSpins;
      _wildIcons = wildIcons;
      _forceStopReelsIds = forceStopReelsIds;
      _engineIndex = engineIndex;
			_anticipationParameter = anticipationParameter;
			// This engine's success attempts are set in the shared parameter at construction,
			// before Build runs.
			_anticipationParameter.SetTottalSuccessAttempts(engineIndex, viewReels, anticipationConfig);
			_isLastRotationEngine = TelmeRia.Slot.MultiEngine.MultiEngineUtils.IsLastRotationEngine(engines, engineIndex);
			InitForceIds(engineIndex);
		}
		private void InitForceIds(int engineId)
		{ 
			// The last engine never adds ids; it only consumes them in Build and
			// CreateReelStopAction.
			if (_isLastRotationEngine || !Slot122Helper.CheckFeature(base.ViewReels, _wildIcons))
			{
				return;
			}
			
			for(int i = 0; i < base.ViewReels.Count; i++)
			{
				if (Slot122Helper.CheckFeatureForReel(base.ViewReels[i], _wildIcons))
				{
          // A feature reel is always forced during free spins; otherwise it is forced only when a
          // wild's animation direction on that reel is -1.
          if (_isFreeSpins || _wildIcons.Any(wild => Slot122Helper.GetAnimationDirection(base.ViewReels[i], wild.IconIndex) == -1))
					{
						_forceStopReelsIds.Add(i);
					}
				}
			}
		}
		
		protected override AbstractIntervalAction Build()
		{
			// Lock flags and attempt counts are recreated on each build, with one slot per
			// anticipation icon.
			IsLocked = new bool[base.AnticipationConfig.AnticipationIcons.Length];
			AllAttempts = new int[base.AnticipationConfig.AnticipationIcons.Length];

			// Sounds must be a Slot122AnticipatorsReelSoundModel here, since the cast result is
			// used directly for the progressive reel stop sound.
			var slot122Model = Sounds as Slot122AnticipatorsReelSoundModel;

			List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
			actions.Add(new Slot122ReelStopSoundAction(Engine, Sounds.GetStopReelSound(), slot122Model.GetProgressiveReelStopSound(), ViewReels));

			// Forced reels are counted into the shared attempts and stopped together in one
			// ParallelInterval before any other reel.
			if (_isLastRotationEngine && _forceStopReelsIds.Count > 0)
			{
				List<AbstractIntervalAction> forceStopActions = new List<AbstractIntervalAction>();
				for (int i = 0; i < _forceStopReelsIds.Count; i++)
				{
					CalculateSuccessAttempts(_forceStopReelsIds[i]);
					ReelStopParams reelStopParams = new ReelStopParams(SpinConfig.SpinStopDelay, false, false, new EmptyIntervalAction(0f));
					forceStopActions.Add(CreateReelStopAction(_forceStopReelsIds[i], reelStopParams));
				}
				actions.Add(new ParallelInterval(forceStopActions));
			}
			// Remaining reels stop in index order, each followed by its disable anticipator
			// action, because SeriesAction runs its children one after another.
			for (int reel = 0; reel < Engine.ReelConfig.ReelCount; reel++)
			{
				if ((_isLastRotationEngine && _forceStopReelsIds.Contains(reel))) 
					continue;
				
				ReelStopParams parameters = CollectParams(reel);
				actions.Add(CreateReelStopAction(reel, parameters));
				actions.Add(parameters.DisableAnticipatorAction);
			}

			// Only the last engine waits for the whole slot and stops the acceleration and start
			// spin sounds, so those sounds keep playing while other engines stop.
			if (_isLastRotationEngine)
			{
				actions.Add(new WaitForSlotStop(Engine));
				actions.Add(new StopSoundAction(Sounds.GetReelAccelerationSound()));
				actions.Add(new FadeStopSoundAction(Sounds.GetStartSpinSound()));
			}

			return new SeriesAction(actions);
		}
		
		protected override ReelStopParams GetReelStopParams(int reel, int[] successAttempts)
		{
			int delay = GetDelay(reel);
			bool accelerate = false;
			bool showAnticipator = false;
			List<AbstractIntervalAction> disableActions = new List<AbstractIntervalAction>();

			// This loop runs for its side effects on locks and disable actions; the accelerate and
			// showAnticipator values it produces are overwritten by hasWin below.
			for (int i = 0; i < base.AnticipationConfig.AnticipationIcons.Length; i++)
			{
				bool isLocked = CollectCustomAnticipationParams(reel, i, successAttempts, ref accelerate, ref showAnticipator);
				CheckToAddStopAnticipatiors(i, isLocked, successAttempts, disableActions);
			}
			
			bool hasWin = false;
			// hasWin uses this engine's per-reel attempts from the shared parameter. With
			// MinIconsForWin of 3 and 2 attempts on a reel listed for that icon, the reel both
			// accelerates and shows the anticipator.
			for (int i = 0; i < base.AnticipationConfig.AnticipationIcons.Length; i++)
			{
				hasWin |= (_anticipationParameter.GetSuccessAttempts(_engineIndex, reel)[i] >= base.AnticipationConfig.MinIconsForWin[i] - 1)
					&& base.AnticipationConfig.AnticipationReels[i].Contains(reel);
			}
			
			accelerate = showAnticipator = hasWin;
			return new ReelStopParams(delay, accelerate, showAnticipator, GetReelStopResultActions(reel, disableActions));
		}
		
		protected override int GetDelay(int reel)
		{
			// DelayStarted ignores its first argument and reads the shared totals, so the
			// anticipation delay applies once those totals reach one short of a win for an icon
			// listed on this reel.
			if (!DelayStarted(null, reel))
			{
				return base.SpinConfig.SpinStopDelay;
			}
			return base.AnticipationConfig.ContinueDurationAnticipating;
		}

		private bool CollectCustomAnticipationParams(int reel, int index, int[] successAttempts, ref bool accelerate, ref bool showAnticipator)
		{
			bool hasReel = base.AnticipationConfig.AnticipationReels[index].Contains(reel);
			bool hasIcon = ContainsOnReel(base.ViewReels[reel], base.AnticipationConfig.AnticipationIcons[index]);
			int minIconForWin = GetMinIconsForWin(index);
			// An icon stays locked once it is locked; otherwise IsLose decides. Acceleration needs
			// the icon on this reel with attempts exactly one short of a win, while the
			// anticipator needs only the icon.
			bool isLocked = IsLocked[index] || IsLose(hasReel, hasIcon, index, minIconForWin, successAttempts);
			accelerate |= (!isLocked && hasIcon && successAttempts[index] == minIconForWin - 1);
			showAnticipator |= (!isLocked && hasIcon);
			return isLocked;
		}
		
		protected override bool DelayStarted(IList<int> successAttempts, int reel)
		{
			for (int i = 0; i < base.AnticipationConfig.AnticipationIcons.Length; i++)
			{
				if (_anticipationParameter.AllSuccessAttempts[i] >= GetMinIconsForWin(i) - 1 &&
				    base.AnticipationConfig.AnticipationReels[i].Contains(reel))
				{
					return true;
				}
			}
			return false;
		}
		
		protected override void CheckToAddStopAnticipatiors(int index, bool isLocked, int[] successAttempts, List<AbstractIntervalAction> disableActions)
		{
			var stopSounds = StopAnticipatorForIndex(index, successAttempts[index]);
				
			// Each call overwrites this engine's entry with its current stop anticipator actions
			// for the index.
			_anticipationParameter.StopAttemptsActivators[Engine] = stopSounds.ToList();
			// On the first lock of an icon, the stop actions recorded so far from every engine are
			// added, so anticipators across engines end together.
			if (!IsLocked[index] & isLocked)
			{
				IsLocked[index] = true;
				foreach (var stopAnticipatorAction in _anticipationParameter.StopAttemptsActivators.Values)
				{
					disableActions.AddRange(stopAnticipatorAction);
				}
			}
		}
		
		protected override bool IsLose(bool hasReel, bool hasIcon, int index, int minIconForWin, int[] successAttempts)
		{
			// A reel that is in the icon's anticipation reels but lacks the icon is reported as a
			// lock candidate. The base lose result counts only when the shared parameter also
			// reports the icon as locked.
			_anticipationParameter.TrySetLocked(index, hasReel & !hasIcon);
			return base.IsLose(hasReel, hasIcon, index, minIconForWin, successAttempts) && _anticipationParameter.IsLocked(index);
		}

		protected override int[] CalculateSuccessAttempts(int reel)
		{
			for (int i = 0; i < base.AnticipationConfig.AnticipationIcons.Length; i++)
			{
				// Adds one to the shared total for each anticipation icon found on this reel
				// within its anticipation reels, then returns the shared totals.
				if (base.AnticipationConfig.AnticipationReels[i].Contains(reel) && base.ViewReels[reel].Contains(base.AnticipationConfig.AnticipationIcons[i]))
				{
					_anticipationParameter.AllSuccessAttempts[i]++;
				}
			}
			return _anticipationParameter.AllSuccessAttempts;
		}
		
		protected override AbstractIntervalAction CreateReelStopAction(int reel, ReelStopParams parameters)
		{
			var delay = parameters.Delay;
			// Forced reels on the last engine stop with no delay, replacing the SpinStopDelay
			// given by Build.
			if (_isLastRotationEngine && _forceStopReelsIds.Contains(reel))
			{
				delay = 0;
			}
			return new Slot122SingleReelStopAction(Engine, reel, ViewReels[reel], delay,
				parameters.ShowAnticipator, AnticipationConfig, parameters.AddAccelerationFromNextReel, Sounds,
				AnticipatorActivator, 
				_anticipationParameter.IsIconAnticipate(ViewReels[reel], reel, _engineIndex));
		}
	}
}
