/*
 * Jackpot win popup with a skip option that switches its title, back button and skip button to the
 * state for a given jackpot.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;

namespace TelmeRia.Slot.Slot.Slot184.Jackpot
{
    internal class Slot184JackpotPopup : InnerJackpotPopupWithSkipV3
    {
        private ControlNode _jackpotTitle;
        private System.Collections.Generic.List<ControlNode> _skipButtonStates;
        private System.Collections.Generic.List<ControlNode> _backButtonStates;

        public Slot184JackpotPopup(ContainerNode node)
            : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            _jackpotTitle = _sceneObject.FindById<ControlNode>("jackpot");
            // Collects every control node state under the back and skip buttons, so each one can
            // receive the title event.
            _backButtonStates = BackButton.FindByType<ControlNode>();
            _skipButtonStates = _sceneObject.FindById<AbstractNode>("skip_button").FindByType<ControlNode>();
        }

        public void SetTitle(int titleId)
        {
            // Sends the same title_N event, for example title_2 for a titleId of 2, to all button
            // states and to the title.
            var stateId = $"title_{titleId}";
            _backButtonStates.ForEach(state => state.PostStateMachineEvent(stateId));
            _skipButtonStates.ForEach(state => state.PostStateMachineEvent(stateId));
            _jackpotTitle.PostStateMachineEvent(stateId);
        }
    }
}
