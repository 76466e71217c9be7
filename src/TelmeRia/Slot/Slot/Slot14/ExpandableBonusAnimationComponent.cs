/*
 * Builds the expanding-wild line animation for bonus spins. Initialize caches the index of each
 * configured wild icon and bonus icon. CreateBonusAnimation then passes those lists to a new
 * BonusExpandableWildLineAction, along with the response's reels and win lines, the line model and
 * renderer, the regular spin config, the win sound, the wild enumerator, the wild activator and
 * the injected wild operations. Initialize must run first, because both lists stay null until it
 * does.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.GameStateMachine.Components;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.EnvironmentComponents;
using Monosyne.Actions.Interval;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot14
{
    /// <summary>
    /// Bonus animation (lines, winLines scaling, bonus icons and so on)
    /// </summary>
    internal class ExpandableBonusAnimationComponent : BonusAnimationComponent
    {
        private IExpandableWildOperations _wildOperations;
        private List<int> _wildsIconsIndexes;

        private List<int> _bonusIconsIndexes;

        public ExpandableBonusAnimationComponent(IExpandableWildOperations wildOperations)
        {
            _wildOperations = wildOperations;
        }

        public override void Initialize()
        {
            // The base setup runs before the icon lists are read from MachineEnvironment.
            base.Initialize();
            // Only the IconIndex of each wild is kept, in the order SlotParams lists them.
            _wildsIconsIndexes = MachineEnvironment.SlotParams.WildIcons.Select(icon => icon.IconIndex).ToList();

            _bonusIconsIndexes = MachineEnvironment.SlotParams.BonusIcons.Select(icon => icon.IconIndex).ToList();
        }

        protected override AbstractIntervalAction CreateBonusAnimation(SpinResponse response)
        {
            // A new action is built for every response, and the "repeated" mode string is passed
            // unchanged.
            return new BonusExpandableWildLineAction(MachineEnvironment.ReelEngine,
                response.ViewReels, response.WinLines, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject,
                GetRegularSpinConfig(), "repeated", _wildsIconsIndexes,
                GetRegularSoundModel().GetWinSound(), MachineEnvironment.SlotParams.WildEnumerator,
                MachineEnvironment.WildActivator, _bonusIconsIndexes, _wildOperations);
        }
    }
}
