/*
 * Popup whose buttons item_0, item_1 and onward report their numeric suffix through
 * ScatterSelected when clicked. ShowResult first plays a win state on the chosen button. It then
 * starts a dim state on every other button, naming each state from that button's scattersOrder
 * entry. The popup plays its own win state and closes after the last dim action started finishes.
 */
using System;
using System.Linq;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Utils;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UserInterface.Popups;

namespace TelmeRia.Slot.Components.Scatter.Selector
{
    [SlotResource("slot/popups/scatter_selector/scene.object")]
    public class ScatterSelectorPopup : PopupV3Layout<Unit>
    {
        protected ButtonNode[] _buttons;

        public event Action<int> ScatterSelected = (a) => { };

        public ScatterSelectorPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // Buttons are found by id pattern starting at index 0. ShowResult indexes this array
            // directly with selectedId and with the loop counter.
            _buttons = TelmeRia.Shared.Utils.FindAllByPattern<ButtonNode>(_sceneObject, "item_{0}", 0).ToArray();
            _buttons.ForEach(button =>
            {
                button.Clicked += () =>
                {
                    // The id is the text after the first underscore, so item_3 yields 3.
                    var iconId = Convert.ToInt32(button.Id.Split('_')[1]);
                    ScatterSelected(iconId);
                };
            });
        }

        public async void ShowResult(int[] scattersOrder, int selectedId)
        {
            // Example: scattersOrder {2, 0, 1} and selectedId 0 post 2_win on button 0, then 0_dim
            // on button 1 and 1_dim on button 2.
            await _buttons[selectedId].PostStateMachineEventAsync($"{scattersOrder[selectedId]}_win");

            // Only the last dim action created is kept, and closing waits on it alone.
            AbstractIntervalAction dimAction = null;
            for (var i = 0; i < _buttons.Length; i++)
            {
                var button = _buttons[i];
                var index = scattersOrder[i];

                if (i != selectedId)
                {
                    dimAction = button.PostStateMachineEventAndWait($"{index}_dim");
                    button.StartAction(dimAction);
                }
            }

            // With a single button (or none with a dim state) no dim action is made: the popup closes once the pick's win
            // has played.
            if (dimAction == null)
                CloseWithAnimation();
            else
                dimAction.Done += CloseWithAnimation;
        }

        /// <summary>
        /// Posts the popup's win state and calls Close only after that event completes.
        /// </summary>
        private async void CloseWithAnimation()
        {
            await _sceneObject.PostStateMachineEventAsync("win");
            Close();
        }
    }
}
