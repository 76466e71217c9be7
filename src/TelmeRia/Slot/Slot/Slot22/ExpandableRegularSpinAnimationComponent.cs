/*
 * Overrides the regular-spin and auto-spin win-line animations so both play through
 * expandable-wild actions that share the injected wild operations object. The wild, bonus and
 * scatter index lists used here are inherited from the base component, so they must be filled
 * before either factory method runs.
 */
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Core.Sounds;
using Monosyne.Actions.Interval;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot22
{
    internal class ExpandableRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private readonly IExpandableWildOperations _wildOperations;

        public ExpandableRegularSpinAnimationComponent(IExpandableWildOperations wildOperations)
        {
            _wildOperations = wildOperations;
        }

        /// <summary>
        /// Passes the regular spin config, the "repeated" mode string and all three index lists.
        /// The win sound comes from the sound model handed in.
        /// </summary>
        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response,
                    IReelSoundModel soundModelFactory)
        {
            return new RegularSpinExpandableWildLineAction(MachineEnvironment.ReelEngine,
                response.ViewReels, response.WinLines, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject,
                GetRegularSpinConfig(), "repeated", _wildsIconsIndexes, _bonusIconsIndexes,
                _scatterIconsIndexes, soundModelFactory.GetWinSound(),
                MachineEnvironment.SlotParams.WildEnumerator, MachineEnvironment.WildActivator, _wildOperations);
        }

        /// <summary>
        /// Passes only the wild indexes and uses the game's free-spin config in place of the
        /// regular spin config, with no mode string.
        /// </summary>
        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(SpinResponse response,
                                IReelSoundModel soundModelFactory)
        {
            return new AutoSpinExpandableWildLineAction(MachineEnvironment.ReelEngine,
                response.ViewReels, response.WinLines, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject,
                MachineEnvironment.GameConfig.FreeSpinConfig,
                _wildsIconsIndexes, soundModelFactory.GetWinSound(), MachineEnvironment.SlotParams.WildEnumerator,
                MachineEnvironment.WildActivator, _wildOperations);
        }
    }
}
