/*
 * Drives the end-of-respins popup scene. InitializeComponents looks up its nodes by id, and
 * callers then fill in the total win, a remaining-progress number and the state of the rs_text
 * panel. Each back button closes the popup. Visual states are switched by posting named events to
 * the scene's state machines.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.UI
{
    using System.Collections.Generic;
    using Monosyne;
    using ZALVETIA.Common.UI.UserInterface.Popups;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Widgets;
    using Slots.Common.Scene.Resources.Slot;
    using Slots.Common.Utils;

    [SlotResource("slot/popups/endrespins/scene.object")]
    internal class Slot278EndReSpinsPopup : PopupV3Layout<Unit>
    {
        private const string TotalWinTextId = "totalWin_text";
        private const string BackButtonId = "back_button";
        private ControlNode _denominationText;
        private IList<ButtonNode> _backButtons;
        private AbstractTextRendererNode _totalWinText;
        private AbstractTextRendererNode _denominationTextValue;

        public Slot278EndReSpinsPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            _denominationText = _sceneObject.FindById<ControlNode>("rs_text");
            _backButtons = _sceneObject.FindAllById<ButtonNode>(BackButtonId);
            _totalWinText = _sceneObject.FindById<AbstractTextRendererNode>(TotalWinTextId);
            // step_text is searched inside rs_text, so rs_text must be found first.
            _denominationTextValue = _denominationText.FindById<AbstractTextRendererNode>("step_text");
        }

        public virtual void Init(double winAmount)
        {
            _totalWinText.TextRenderer.Text = winAmount.ToCommaSeparatedString();

            // Every node with the back_button id gets the same close handler.
            _backButtons.ForEach(x => x.Clicked += () => Close(Unit.Nothing));
            // A zero or negative win posts lose; any positive amount posts win.
            _sceneObject.PostStateMachineEvent(winAmount > 0 ? "win" : "lose");
        }

        public void SetProgressRemaining(int remainingValue)
        {
            _denominationTextValue.TextRenderer.Text = remainingValue.ToString();
        }

        public void SetDenominationEnabled(bool isEnabled)
        {
            // When the denomination is disabled, the panel shows the bet_up state instead of
            // default.
            var state = isEnabled ? "default" : "bet_up";
            _denominationText.PostStateMachineEvent(state);
        }

        public void SetSuperState(bool isSuperFreeSpins)
        {
            // This only switches into super; passing false posts nothing and leaves the panel's
            // current state.
            if (isSuperFreeSpins)
            {
                _denominationText.PostStateMachineEvent("super");
            }
        }
    }
}
