/*
 * Builds the win-line animations for this slot's regular spins and auto spins by overriding the
 * two factory methods of RegularSpinAnimationComponent. Both builders take the view reels and win
 * lines from the spin response and the engine, line model and renderer from MachineEnvironment.
 * Both hand the same injected Slot135ExpandableWildOperations to the action they create, so both
 * spin kinds follow one set of wild rules.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Slot.Slot135.WildAnimations;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot135.SlotAnimation
{
    internal class Slot135RegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private readonly Slot135ExpandableWildOperations _wildOperations;

        public Slot135RegularSpinAnimationComponent(Slot135ExpandableWildOperations wildOperations)
        {
            _wildOperations = wildOperations;
        }

        /// <summary>
        /// Regular spins use the regular spin config and the "repeated" mode string, and pass the
        /// wild, bonus and scatter icon lists to the action; the win sound is fetched again each
        /// time an animation is built.
        /// </summary>
        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            return new Slot135RegularSpinLineAction(
                MachineEnvironment.ReelEngine, response.ViewReels,
                response.WinLines,
                MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject,
                GetRegularSpinConfig(),
                "repeated",
                _wildsIconsIndexes,
                _bonusIconsIndexes,
                _scatterIconsIndexes,
                soundModelFactory.GetWinSound(),
                MachineEnvironment.SlotParams.WildEnumerator,
                MachineEnvironment.WildActivator,
                _wildOperations);
        }

        /// <summary>
        /// Auto spins use the free spin config and pass only the wild icon list, with no bonus or
        /// scatter lists.
        /// </summary>
        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            return new AutoSpinExpandableWildLineAction(
                MachineEnvironment.ReelEngine, response.ViewReels,
                response.WinLines,
                MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject,
                MachineEnvironment.GameConfig.FreeSpinConfig,
                _wildsIconsIndexes,
                soundModelFactory.GetWinSound(),
                MachineEnvironment.SlotParams.WildEnumerator,
                MachineEnvironment.WildActivator,
                _wildOperations);
        }
    }
}
