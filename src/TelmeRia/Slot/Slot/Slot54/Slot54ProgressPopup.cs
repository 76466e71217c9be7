/*
 * Drives the progressive bonus pick screen. After initialization it binds a total-win label, a
 * back button and every button named box0, box1 and so on, forwarding their clicks through
 * BackButtonClicked and ItemSelected. Picking a box disables all boxes before the pick is
 * reported, and nothing in this class enables them again.
 */
using Slots.Common.Scene.Resources.Slot;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot54
{
    [SlotResource("progressive_bonus/sceneProgressiveBonus.object")]
    public class Slot54ProgressPopup : PopupV3Layout<Unit>
    {
        private AbstractTextRendererNode _totalWinText;
        private AbstractButtonNode _backButton;
        private IList<AbstractButtonNode> _items;

        public Action BackButtonClicked;
        public Action<int> ItemSelected;

        public Slot54ProgressPopup(ContainerNode node) : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _totalWinText = _sceneObject.FindById<AbstractTextRendererNode>("totalwin");
            _backButton = _sceneObject.FindById<AbstractButtonNode>("back_btn");
            _backButton.Clicked += () => BackButtonClicked?.Invoke();
            _items = _sceneObject.GetAllChildByPattern<AbstractButtonNode>("box{0}", 0);
            for(int itemIndex = 0; itemIndex < _items.Count; ++itemIndex)
            {
                // The loop index is copied so that each closure keeps its own box number.
                // Capturing itemIndex directly would make every box report _items.Count.
                int selectedIndex = itemIndex;
                _items[itemIndex].Clicked += () => OnItemSelected(selectedIndex);
            }
        }

        private void OnItemSelected(int itemIndex)
        {
            foreach(var item in _items)
            {
                item.Disabled = true;
            }
            ItemSelected?.Invoke(itemIndex);
        }

        public void SetTotalWin(double totalWin)
        {
            // This does nothing if called before OnInitialize or if no totalwin node was found.
            // The value is shown with default double-to-string formatting.
            if(_totalWinText != null)
            {
                _totalWinText.TextRenderer.Text = totalWin.ToString();
            }
        }
    }
}
