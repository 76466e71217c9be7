/*
 * Builds the free-spin win-line animation and the scatter animation for the expandable-wild game.
 * Initialize runs the base setup, then caches the wild and scatter icon indexes from the slot
 * parameters. Both factory methods read those cached lists, so Initialize has to run first or they
 * receive null. Both animations take reels and win lines from the spin response and share the
 * injected wild operations object.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Core.Sounds;
using Monosyne.Actions.Interval;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot22
{
    internal class ExpandableFreeSpinAnimationComponent : FreeSpinAnimationComponent
    {
        private readonly IExpandableWildOperations _wildOperations;
        private List<int> _wildsIconsIndexes;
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
        /// Uses the spin config passed in by the caller and the free-spin sound model's win sound.
        /// Unlike the scatter animation, it receives no scatter indexes.
        /// </summary>
        protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponse response,
                    ISpinConfig spinConfig)
        {
            return new FreeSpinExpandableWildLineAction(MachineEnvironment.ReelEngine,
                response.ViewReels, response.WinLines, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject,
                spinConfig, _wildsIconsIndexes, MachineEnvironment.FreeSpinSoundModel.GetWinSound(),
                MachineEnvironment.SlotParams.WildEnumerator, MachineEnvironment.WildActivator, _wildOperations);
        }

        /// <summary>
        /// Uses the game's free-spin config and the regular sound model for both the win sound and
        /// the start-spin sound. It needs both the scatter and the wild index lists.
        /// </summary>
        protected override AbstractIntervalAction CreateScatterAnimation(SpinResponse response)
        {
            return new ScatterExpandableWildLineAction(MachineEnvironment.ReelEngine,
                response.ViewReels, response.WinLines, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject,
                MachineEnvironment.GameConfig.FreeSpinConfig, "repeated",
                GetRegularSoundModel().GetWinSound(), GetRegularSoundModel().GetStartSpinSound(),
                _scatterIconsIndexes, _wildsIconsIndexes, MachineEnvironment.SlotParams.WildEnumerator,
                MachineEnvironment.WildActivator, _wildOperations);
        }
    }
}
