/*
 * A feature-choice popup plus a wrapper for each button. On initialization, every child button
 * matching item_{0} is wrapped along with its position as its index. A click disables all items
 * and raises Selected with that index. The caller then plays the win animation for that index
 * through HighlightSelectedItemAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Tools;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot268.ScatterGame
{
    [SlotResource("slot/popups/choosefeature/scene.object")]
    public class Slot268ScatterGameSelectorPopup : PopupV3Layout<Unit>
    {
        public event Action<int> Selected;
        private readonly IList<Slot268ScatterItemUiControl> _items = new List<Slot268ScatterItemUiControl>();

        public Slot268ScatterGameSelectorPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            var allItems = _sceneObject.GetAllChildByPattern<AbstractButtonNode>("item_{0}");
            
            for (var i = 0; i < allItems.Count; i++)
            {
                var item = new Slot268ScatterItemUiControl(allItems[i], i);
                // item is declared inside the loop, so each lambda captures its own wrapper and
                // index.
                item.Clicked += () => OnButtonSelected(item.ItemIndex);
                _items.Add(item);
            }
        }

        /// <summary>
        /// selectedIndex must lie between 0 and the item count minus one, or the List indexer
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public Task HighlightSelectedItemAsync(int selectedIndex, CancellationToken token)
        {
            return _items[selectedIndex].AnimAsync(token);
        }

        private void OnButtonSelected(int index)
        {
            // Every button, including the chosen one, is disabled before Selected listeners run.
            _items.ForEach(i=> i.IsEnabled = false);
            Selected?.Invoke(index);
        }
    }

    public class Slot268ScatterItemUiControl
    {
        private readonly AbstractButtonNode _item;
        public int ItemIndex { get; }

        /// <summary>
        /// Subscriptions are forwarded straight to the underlying button, so this wrapper stores no
        /// handlers.
        /// </summary>
        public event Action Clicked
        {
            add => _item.Clicked += value;
            remove => _item.Clicked -= value;
        }

        /// <summary>
        /// IsEnabled is the inverse of the node's Disabled flag.
        /// </summary>
        public bool IsEnabled
        {
            get => !_item.Disabled;
            set => _item.Disabled = !value;
        }

        public Slot268ScatterItemUiControl(AbstractButtonNode item, int itemIndex)
        {
            _item = item;
            ItemIndex = itemIndex;
        }

        public Task AnimAsync(CancellationToken token)
        {
            _item.PostStateMachineEvent("win");
            // The returned task ends after a fixed GameTimer wait of 2000, not when the animation
            // itself ends.
            return GameTimer.Wait(2000, null, token);
        }
    }
}
