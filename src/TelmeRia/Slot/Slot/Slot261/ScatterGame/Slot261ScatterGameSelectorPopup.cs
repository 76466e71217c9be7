/*
 * Modal popup for the scatter choice, loaded from the scene resource named in the attribute.
 * InitializeComponents wraps each "item_{n}" button in order. A click disables every item and
 * raises Selected with that item's index. The controller fills the items with SetItemData; after
 * the choice, HighlightSelectedItemAsync dims the other items and animates the chosen one.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UserInterface.Popups;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Behaviors;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Utils;
namespace TelmeRia.Slot.Slot.Slot261.ScatterGame
{
    [SlotResource("slot/popups/scatter/scene.object")]
    public class Slot261ScatterGameSelectorPopup : PopupV3Layout<Unit>
    {
        /// <summary>
        /// Raised per click with the item index; all buttons are disabled before it fires.
        /// </summary>
        public event Action<int> Selected;
        
        private readonly IList<Slot261ScatterItemUiControl> _items = new List<Slot261ScatterItemUiControl>();
        
        public Slot261ScatterGameSelectorPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            var items = _sceneObject.GetAllChildByPattern<AbstractButtonNode>("item_{0}");

            // Each item's index is its position in the pattern lookup, and both SetItemData and
            // Selected use that index.
            for (var i = 0; i != items.Count; i++)
            {
                var item = new Slot261ScatterItemUiControl(items[i], i);
                // item is declared inside the loop, so each handler captures its own control.
                item.Clicked += () => OnButtonSelected(item.ItemIndex);

                _items.Add(item);
            }
        }

        public void SetItemData(int index, int freeSpinCount, int wildCount)
        {
            var uiControl = _items[index];

            uiControl.FreeSpinCount = freeSpinCount;
            uiControl.WildCount = wildCount;
        }

        public Task HighlightSelectedItemAsync(int selectedIndex, CancellationToken token)
        {
            foreach (var item in _items)
            {
                if (item.ItemIndex != selectedIndex)
                {
                    item.Dimmed();
                }
            }
            
            // Throws if selectedIndex is outside the item list.
            return _items[selectedIndex].AnimAsync(token);
        }

        private void OnButtonSelected(int index)
        {
            _items.ForEach(i => i.IsEnabled = false);
            Selected?.Invoke(index);
        }
    }
}
