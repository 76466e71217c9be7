/*
 * Shows a feature-bet choice popup, fills its item buttons with bet values and reports the
 * player's pick. SetFeatureBetValues must run first: it plays the show state and builds the button
 * lists that SetSelectedValue, the press handler and SelectButtonAsync index into. A press
 * unsubscribes every button, raises Selected with the button id, plays that button's anim state
 * and then the hide state, and closes the popup.
 */
using Monosyne.Ext;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Slot.Slot.Slot221;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot273.FeatureBet
{
    [SlotResource("slot/popups/feature_bet/scene.object")]
    public class Slot273FeatureBetPopup : PopupV3Layout<Monosyne.Unit>
    {
        protected List<ButtonNode> _buttonNodes;
        protected List<FeatureBetButton> _buttons;

        public event Action<int> Selected;

        public Slot273FeatureBetPopup(ControlNode node)
            : base(node)
        {
        }

        public void SetFeatureBetValues(IList<long> betValues)
        {
            _sceneObject.PostStateMachineEvent("show");
            _buttons = new List<FeatureBetButton>();
            _buttonNodes = new List<ButtonNode>();

            // Buttons are looked up as item0, item1 and so on, by bet index. A value whose node is
            // absent is skipped and gets no button.
            for (int i = 0; i < betValues.Count; i++)
            {
                var nodeName = $"item{i}";
                var buttonNode = _sceneObject.FindById<ButtonNode>(nodeName);
                if (buttonNode != null)
                {
                    var button = new FeatureBetButton(i, buttonNode,buttonNode.FindByType<AbstractTextRendererNode>());
                    button.SetValue(betValues[i]);
                    button.Selected += OnBetButtonPressed;
                    _buttons.Add(button);
                    _buttonNodes.Add(buttonNode);
                }
            }
        }

        /// <summary>
        /// Posts enable to the node at position id and disable to every other node, so an id
        /// outside the list disables them all.
        /// </summary>
        public virtual void SetSelectedValue(int id)
        {
            for (int i = 0; i < _buttonNodes.Count; i++)
            {
                _buttonNodes[i].PostStateMachineEvent(i == id ? "enable" : "disable");
            }
        }

        /// <summary>
        /// Handlers are removed before anything is awaited, so a second press during the animation
        /// is ignored. If the token is cancelled, the handler ends quietly without Close, but
        /// Selected has already fired.
        /// </summary>
        protected async void OnBetButtonPressed(int id)
        {
            try
            {
                RemoveClickHandlers();
                Selected?.Invoke(id);

                await SelectButtonAsync(id);


                await _sceneObject.PostStateMachineEventAsync("hide", _cancelationToken);
                Close();
            }
            catch (OperationCanceledException)
            {

            }
        }

        protected virtual Task SelectButtonAsync(int id)
        {
            return _buttonNodes[id].PostStateMachineEventAsync("anim", _cancelationToken);
        }

        private void RemoveClickHandlers()
        {
            if (_buttons != null)
            {
                foreach (var button in _buttons)
                {
                    button.Selected -= OnBetButtonPressed;
                }
            }
        }

        protected override void OnDeinitialize()
        {
            RemoveClickHandlers();
            base.OnDeinitialize();
        }
    }
}
