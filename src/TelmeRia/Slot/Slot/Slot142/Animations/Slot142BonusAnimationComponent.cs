using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Scale;
using TelmeRia.Slot.Slot.Slot142.Animations.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot142.Animations
{
    /// <summary>
    /// Bonus animation as Slot125's: landing animations play as the reels stop and the engines
    /// stop one after another, with the anticipation start sound GetAnticipatorSound gives.
    /// </summary>
    internal class Slot142BonusAnimationComponent : MultiEngineScaleBonusAnimationComponent
    {
        protected readonly IList<ILandingAnimator> _landingAnimators;

        public Slot142BonusAnimationComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        /// <summary>
        /// No anticipation start sound unless a machine gives one.
        /// </summary>
        protected virtual ISoundPlayerWrapper GetAnticipatorSound() => null;

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
        {
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(
                _reelEngines, _gameConfigs,
                i =>
                    new Slot142SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                        MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig,
                        GetRegularSoundModel(),
                        MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true, GetAnticipatorSound()));
        }
    }
}
