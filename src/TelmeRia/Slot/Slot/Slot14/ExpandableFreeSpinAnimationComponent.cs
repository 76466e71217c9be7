/*
 * Builds the two expanding-wild animations used during free spins: the line-win animation for each
 * free spin and the scatter animation. Initialize caches the index of each wild icon and scatter
 * icon, so it must run before either factory method is called. Both factories pass the response's
 * reels and win lines, the line model and renderer, the wild enumerator, the wild activator and
 * the shared wild operations to a new action. They differ in the config and sounds they use.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.Config;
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
    /// Free spin animation (lines, winLines scaling, bonus icons and so on)
    /// </summary>
    internal class ExpandableFreeSpinAnimationComponent : FreeSpinAnimationComponent
    {
        private IExpandableWildOperations _wildOperations;
        private List<int> _wildsIconsIndexes;
        /// <summary>
        /// Scatter indexes feed only the scatter animation. The free-spin line action takes just
        /// the wild list.
        /// </summary>
        private List<int> _scatterIconsIndexes;

        public ExpandableFreeSpinAnimationComponent(IExpandableWildOperations wildOperations)
        {
            _wildOperations = wildOperations;
        }

        public override void Initialize()
        {
            base.Initialize();
            _wildsIconsIndexes = MachineEnvironment.SlotParams.WildIcons.Select(icon => icon.IconIndex).ToList();

            _scatterIconsIndexes = MachineEnvironment.SlotParams.ScatterIcons.Select(icon => icon.IconIndex).ToList();
        }

        /// <summary>
        /// The spin config comes from the caller rather than from the environment. The win sound
        /// comes from the free-spin sound model. No mode string is passed, unlike the scatter and
        /// bonus actions.
        /// </summary>
        protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponse response, ISpinConfig spinConfig)
        {
            return new FreeSpinExpandableWildLineAction(MachineEnvironment.ReelEngine,
                response.ViewReels, response.WinLines, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject,
                spinConfig, _wildsIconsIndexes, MachineEnvironment.FreeSpinSoundModel.GetWinSound(),
                MachineEnvironment.SlotParams.WildEnumerator, MachineEnvironment.WildActivator, _wildOperations);
        }

        /// <summary>
        /// Unlike the line action, this one takes the fixed GameConfig.FreeSpinConfig and the
        /// "repeated" mode. Its win sound and start-spin sound come from the regular sound model,
        /// not the free-spin one. Scatter indexes are passed before wild indexes.
        /// </summary>
        protected override AbstractIntervalAction CreateScatterAnimation(SpinResponse response)
        {
            return new ScatterExpandableWildLineAction(MachineEnvironment.ReelEngine,
                response.ViewReels, response.WinLines, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject,
                MachineEnvironment.GameConfig.FreeSpinConfig, "repeated", GetRegularSoundModel().GetWinSound(), GetRegularSoundModel().GetStartSpinSound(),
                _scatterIconsIndexes, _wildsIconsIndexes, MachineEnvironment.SlotParams.WildEnumerator, 
                MachineEnvironment.WildActivator, _wildOperations);
        }
    }
}
