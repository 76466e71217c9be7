/*
 * Builds the expanding-wild line animations for regular spins and for autospins. Each factory
 * creates a new action from the spin response and shared machine state, together with the wild
 * operations given to the constructor. The icon index lists it passes are not declared here: they
 * are inherited from the base component, which must have filled them before these methods run.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.Components;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.EnvironmentComponents;
using Monosyne.Actions.Interval;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot14
{
    /// <summary>
    /// Regular spin animation (lines, winLines scaling, bonus icons and so on)
    /// </summary>
    internal class ExpandableRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private IExpandableWildOperations _wildOperations;

        public ExpandableRegularSpinAnimationComponent(IExpandableWildOperations wildOperations)
        {
            _wildOperations = wildOperations;
        }

        /// <summary>
        /// The regular-spin action is the only one here that receives all three icon lists (wild,
        /// bonus, scatter), along with the regular spin config and the "repeated" mode. Its win
        /// sound comes from the sound model supplied by the caller.
        /// </summary>
        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            return new RegularSpinExpandableWildLineAction(MachineEnvironment.ReelEngine,
                response.ViewReels, response.WinLines, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject,
                GetRegularSpinConfig(), "repeated", _wildsIconsIndexes, _bonusIconsIndexes, _scatterIconsIndexes, 
                soundModelFactory.GetWinSound(), MachineEnvironment.SlotParams.WildEnumerator, MachineEnvironment.WildActivator, 
                _wildOperations);
        }

        /// <summary>
        /// Autospins use GameConfig.FreeSpinConfig instead of the regular spin config. They receive
        /// only the wild index list and no mode string. The win sound still comes from the caller's
        /// sound model.
        /// </summary>
        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            return new AutoSpinExpandableWildLineAction(MachineEnvironment.ReelEngine,
                response.ViewReels, response.WinLines, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject,
                MachineEnvironment.GameConfig.FreeSpinConfig, _wildsIconsIndexes, soundModelFactory.GetWinSound(), 
                MachineEnvironment.SlotParams.WildEnumerator, MachineEnvironment.WildActivator, _wildOperations);
        }
    }
}
