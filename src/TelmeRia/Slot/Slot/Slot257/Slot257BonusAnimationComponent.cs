/*
 * Builds the stop action for Slot257 bonus spins. Creating the action first passes the Stop state
 * to the landing animators, then chains one anticipated stop action per reel engine. Each of those
 * actions combines that engine's reels, spin config, anticipation config and anticipator activator
 * with the shared list of landing animators.
 */
using Monosyne.Actions.Interval;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot231.ReelAnimationComponents;
using System.Collections.Generic;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.Slot.Slot.Slot257
{
    internal class Slot257BonusAnimationComponent : Slot231BonusAnimationComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot257BonusAnimationComponent(IList<ILandingAnimator> landingAnimators)
            : base(landingAnimators)
        {
            // This keeps the same list reference that was passed to the base constructor, so both
            // levels work on the same animators.
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
        {
            // This runs when the stop action is created, which is before any engine actually
            // stops.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // The engine index i selects entries from _reelEngines, SubViewReels, _gameConfigs and
            // AnticipatorActivator in parallel, so all of them need an entry for every engine
            // index the series visits.
            return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs,
                i => new SequentialAnticipatedSlotStopActionWithLandingAnimation(i,
                            _reelEngines[i],
                            _responseHolder.SubViewReels[i],
                            MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                            _gameConfigs[i].AnticipationConfig,
                            GetRegularSoundModel(),
                            MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true, GetAnticipatorSound()));
        }
    }
}
