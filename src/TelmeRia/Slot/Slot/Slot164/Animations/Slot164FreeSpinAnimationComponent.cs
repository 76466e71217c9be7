/*
 * Builds the free-spin stop action across all reel engines. MultiEngineUtils combines one
 * SlotStopAction per engine, each using that engine's sub-view reels, free-spin config,
 * anticipation config and anticipator activator, plus the shared sound model.
 */
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using Monosyne;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot164.Animations
{
    internal class Slot164FreeSpinAnimationComponent : MultiEngineFreeSpinAnimationComponent
    {
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Index i selects the same engine in _reelEngines, SubViewReels, _gameConfigs and
            // AnticipatorActivator, so these collections must line up by position.
            return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, i => new SlotStopAction(_reelEngines[i], _responseHolder.SubViewReels[i], _gameConfigs[i].FreeSpinConfig, _gameConfigs[i].AnticipationConfig, soundModel, MachineEnvironment.AnticipatorActivator[i]));
        }
    }
}
