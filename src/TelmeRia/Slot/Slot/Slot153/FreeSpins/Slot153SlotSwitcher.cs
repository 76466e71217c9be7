/*
 * Updates the free-spins darkening overlay and the coins-to-collect text for the Slot153 layout.
 * SwitchDarkening computes the coins still needed from the progressive state and step size and
 * writes them into a text node. It then picks an overlay state from the first active game zone,
 * and reaching the end of progress forces the last overlay state.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot119.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Renderers;
using Monosyne.Scene.V3;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot153.FreeSpins
{
    internal class Slot153SlotSwitcher : Slot119SlotSwitcher
    {
        private const string CoinsCollectObjectId = "coins_collect";
        private readonly BitmapTextNode _coinsCollectTextField;
        private readonly int _progressStepSize;

        public Slot153SlotSwitcher(GameComponent scene, MultiReelEngines multiReelEngines,
            Slot119ProgressiveStateHelper stateHelper, int progressStepSize )
            : base(scene, multiReelEngines, stateHelper)
        {
            _progressStepSize = progressStepSize;
            // The constructor needs the nested nodes "dimmed_top_slot", "coins_collect" and "txt"
            // to exist in the scene.
            _coinsCollectTextField = scene.FindById<AbstractNode>("dimmed_top_slot")
                .FindById<AbstractNode>(CoinsCollectObjectId)
                .FindById<BitmapTextNode>("txt");
        }

        public override void SwitchDarkening(SpinResponse current)
        {
            // Nothing changes when there are no free spins or no game zones, so the previous text
            // and overlay stay.
            if (current == null || current.FreeSpins.Count == 0 || current.ActiveGameZones == null ||
                current.ActiveGameZones.Count == 0)
                return;

            var progressiveState = StateHelper.GetProgressiveState(current);
            var textRenderer = _coinsCollectTextField.TextRenderer;
            var coinsToCollect = Slot153Helper.GetCoinsToCollect(progressiveState, _progressStepSize);
            textRenderer.Text = coinsToCollect.ToString();

            switch (current.ActiveGameZones[0])
            {
                // Zones 0 and 1 share "show_1". Zones above 3 fall to "show_4", the same state
                // that OnEndOfProgressReached posts.
                case 0:
                case 1:
                    FsDarkening.PostStateMachineEvent("show_1");
                    break;
                case 2:
                    FsDarkening.PostStateMachineEvent("show_2");
                    break;
                case 3:
                    FsDarkening.PostStateMachineEvent("show_3");
                    break;
                default:
                    FsDarkening.PostStateMachineEvent("show_4");
                    break;
            }
        }

        public override void OnEndOfProgressReached()
        {
            FsDarkening.PostStateMachineEvent("show_4");
        }
    }
}
