/*
 * Builds the reel stop step for bonus spins as one action that stops every engine in parallel.
 * Each engine gets its own stop action, fed with that engine's sub view reels, spin config,
 * anticipation config and anticipator activator, and a regular sound model is requested for each
 * engine.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot190.Animations
{
    internal class Slot190BonusAnimationComponent : MultiEngineBonusAnimationComponent
    {
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
        {
            return MultiEngineUtils.CreateAllEnginesParallelAction(
                _reelEngines,
                i => new SlotStopAction(
                    _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                    _gameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(),
                    MachineEnvironment.AnticipatorActivator[i]));
        }
    }
}
