/*
 * Stops every engine's reels for the bonus game: MultiEngineUtils builds one anticipated parallel
 * action from one SlotStopAction per engine index.
 */
using Monosyne;
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;

namespace TelmeRia.Slot.Slot.Slot189.Animations
{
    internal class Slot189BonusAnimationComponent : MultiEngineBonusAnimationComponent
    {
        /// <summary>
        /// Each engine gets its own view reels, spin config, anticipation config and anticipator,
        /// and all of them share the regular sound model.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r) => MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, i => new SlotStopAction(_reelEngines[i], _responseHolder.SubViewReels[i], MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]), _gameConfigs[i].AnticipationConfig, GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator[i]));
    }
}
