/*
 * Builds the expanding-wild animation shown when scatters land in the base game. Initialize caches
 * the index of each wild icon and scatter icon after the base setup has run.
 * BuildScatterLineAnimation then creates a new ScatterExpandableWildLineAction from the response,
 * the regular spin config, and the win and start-spin sounds. It also passes the wild enumerator,
 * the activator and the injected wild operations. Subclasses extend Initialize and must call it so
 * these lists exist.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.GameStateMachine.Components;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.EnvironmentComponents;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot14
{
    /// <summary>
    /// Scatter animation (lines, winLines scaling, scatter icons and so on)
    /// </summary>
    internal class ExpandableScatterAnimationComponent : ScatterAnimationComponent
    {
        private IExpandableWildOperations _wildOperations;
        private List<int> _wildsIconsIndexes;
        private List<int> _scatterIconsIndexes;

        public ExpandableScatterAnimationComponent(IExpandableWildOperations wildOperations)
        {
            _wildOperations = wildOperations;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Only icon indexes are kept, in SlotParams order. The scatter list is built the same
            // way.
            _wildsIconsIndexes = MachineEnvironment.SlotParams.WildIcons.Select(icon => icon.IconIndex).ToList();

            _scatterIconsIndexes = MachineEnvironment.SlotParams.ScatterIcons.Select(icon => icon.IconIndex).ToList();
        }

        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {
            // Unlike the free-spin scatter animation, this uses GetRegularSpinConfig instead of
            // GameConfig.FreeSpinConfig. Scatter indexes come before wild indexes in the argument
            // list.
            return new ScatterExpandableWildLineAction(MachineEnvironment.ReelEngine,
                response.ViewReels, response.WinLines, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject,
                GetRegularSpinConfig(), "repeated", GetRegularSoundModel().GetWinSound(), GetRegularSoundModel().GetStartSpinSound(),
                _scatterIconsIndexes, _wildsIconsIndexes, MachineEnvironment.SlotParams.WildEnumerator, 
                MachineEnvironment.WildActivator, _wildOperations);
        }
    }
}
