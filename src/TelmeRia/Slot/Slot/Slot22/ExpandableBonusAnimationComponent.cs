/*
 * Supplies the bonus-round win animation for the expandable-wild game. Initialize first runs the
 * base setup, then caches the icon indexes of the configured wild and bonus icons.
 * CreateBonusAnimation passes those lists, the spin's view reels and win lines, and the shared
 * wild operations object to a new BonusExpandableWildLineAction. Initialize must run before
 * CreateBonusAnimation, or both lists are still null.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.Actions.Lines.Animations;
using Monosyne.Actions.Interval;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;

namespace TelmeRia.Slot.Slot.Slot22
{
    internal class ExpandableBonusAnimationComponent : BonusAnimationComponent
    {
        private readonly IExpandableWildOperations _wildOperations;
        private List<int> _wildsIconsIndexes;
        private List<int> _bonusIconsIndexes;

        public ExpandableBonusAnimationComponent(IExpandableWildOperations wildOperations)
        {
            // The same operations object is handed to every animation this component builds.
            _wildOperations = wildOperations;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Only the IconIndex of each configured icon is kept, in the configured order and with
            // any duplicates.
            _wildsIconsIndexes = MachineEnvironment.SlotParams.WildIcons.Select(icon => icon.IconIndex).ToList();
            _bonusIconsIndexes = MachineEnvironment.SlotParams.BonusIcons.Select(icon => icon.IconIndex).ToList();
        }

        protected override AbstractIntervalAction CreateBonusAnimation(SpinResponse response)
        {
            return new BonusExpandableWildLineAction(MachineEnvironment.ReelEngine,
                response.ViewReels, response.WinLines, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject,
                GetRegularSpinConfig(), "repeated",
                _wildsIconsIndexes, GetRegularSoundModel().GetWinSound(),
                MachineEnvironment.SlotParams.WildEnumerator, MachineEnvironment.WildActivator, _bonusIconsIndexes,
                _wildOperations);
        }
    }
}
