/*
 * Popup that lists feature bet prices on buttons named "item0", "item1" and so on, in the order
 * the values are given. A click detaches all handlers, raises Selected with that button's index,
 * plays "hide" and closes the popup.
 */
namespace TelmeRia.Slot.Slot.Slot221.FeatureBet
{
    using System.Collections.Generic;
    using ZALVETIA.Common.UI.UserInterface.Popups;
    using Monosyne;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Components;
    using Monosyne.Scene.V3.Widgets;
    using Slots.Common.Scene.Resources.Slot;
    using static Monosyne.Ext.NodeExtensions;

    [SlotResource("slot/popups/feature_bet/scene.object")]
    internal class Slot221FeatureBetPopup : PopupV3Layout<Unit>
    {
        protected List<FeatureBetButton> _buttons;

        public Slot221FeatureBetPopup(ControlNode node) : base(node)
        { }

        public void SetFeatureBetValues(IList<long> betValues)
        {
           _sceneObject.PostStateMachineEventAsync("show");
            _buttons = new List<FeatureBetButton>();
            // The scene must have one itemN node per value. For example, three values use item0 to
            // item2 and report ids 0 to 2.
            for (int i = 0; i < betValues.Count; i++)
            {
                var button = _sceneObject.FindById<ButtonNode>("item" + i);
                var button1 = new FeatureBetButton(i, button, button.FindByType<AbstractTextRendererNode>());
                button1.SetValue(betValues[i]);
                button1.Selected += OnBetButtonPressed;
                _buttons.Add(button1);
            }
        }

        public event System.Action<int> Selected;

        /// <summary>
        /// Handlers are detached before anything else so further clicks during the hide animation
        /// raise nothing. Selected fires before "hide", so listeners act at once.
        /// </summary>
        protected async void OnBetButtonPressed(int id)
        {
            RemoveClickHandlers();
            Selected?.Invoke(id);
            await _sceneObject.PostStateMachineEventAsync("hide");
            Close();
        }

        private void RemoveClickHandlers()
        {
            foreach (var button in _buttons)
            {
                button.Selected -= OnBetButtonPressed;
            }
        }

        /// <summary>
        /// Also detaches handlers when the popup is torn down without any pick.
        /// </summary>
        protected override void OnDeinitialize()
        {
            RemoveClickHandlers();
            base.OnDeinitialize();
        }
    }
}
