/*
 * Wraps the scatter bonus pick scene: each item_{n} button becomes a pick item, and its click
 * raises one of two events, chosen by the current mode. Only ResetToWildAsync changes the mode,
 * and nothing here switches it back to free spins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot236.Scatter
{
    /// <summary>
    /// The scatter bonus pick board ("item_{n}" buttons): a pick first reports a free-spins item, and
    /// after ResetToWildAsync (the "wilds" state, items back to default) a wilds item.
    /// </summary>
    [SlotResource("slot/popups/scatter_bonus/scene.object")]
    public class Slot236ScatterBonusPopup : UiControl
    {
        private Slot236BonusMode _mode = Slot236BonusMode.FreeSpinsCount;

        public event Action<Slot236ScatterBonusPickItem> FreeSpinsItemSelected;

        public event Action<Slot236ScatterBonusPickItem> WildsCountSelected;

        public IList<Slot236ScatterBonusPickItem> Items { get; private set; } = new List<Slot236ScatterBonusPickItem>();

        public Slot236ScatterBonusPopup(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // Items are indexed from 0 in the order the pattern search returns the buttons; until
            // this runs, Items is empty.
            Items = _sceneObject.GetAllChildByPattern<ButtonNode>("item_{0}")
                .Select((button, index) => new Slot236ScatterBonusPickItem(index, button))
                .ToList();
            foreach (var item in Items)
            {
                // Each handler captures its own item, so the event carries the button that was
                // clicked.
                item.Button.Clicked += () => OnItemClicked(item);
            }
        }

        public async Task ResetToWildAsync()
        {
            // The mode changes before the awaits, so a click during the state change or the resets
            // already counts as a wilds pick.
            _mode = Slot236BonusMode.WildsCount;
            await _sceneObject.PostStateMachineEventAsync("wilds");
            await Task.WhenAll(Items.Select(i => i.ResetAsync()));
        }

        private void OnItemClicked(Slot236ScatterBonusPickItem item)
        {
            if (_mode == Slot236BonusMode.FreeSpinsCount)
            {
                FreeSpinsItemSelected?.Invoke(item);
            }
            else
            {
                WildsCountSelected?.Invoke(item);
            }
        }
    }
}
