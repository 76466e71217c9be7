/*
 * Shows a progress value as a count of lit items, taken from the nodes matching "item_{0}" under
 * the bonus node. Items with an index below the value are active. The value is clamped to the item
 * count and remembered even while disabled, so re-enabling restores it at once without animation.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using Monosyne.Scene.V3;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot278.Progress
{
    public class Slot278ProgressUiControl
    {
        private readonly ContainerNode _bonusNode;
        private IList<Slot278ProgressItemUiControl> _items;
        private int _currentValue;
        
        /// <summary>
        /// Starts as true, so updates show before any SetEnabled call.
        /// </summary>
        public bool IsEnabled { get; private set; } = true;
        
        public Slot278ProgressUiControl(ContainerNode bonusNode)
        {
            _bonusNode = bonusNode;
            InitializeItems();
        }

        private void InitializeItems()
        {
            _items = _bonusNode
                .FindAllByPattern<ControlNode>("item_{0}")
                .Select(i => new Slot278ProgressItemUiControl(i))
                .ToList();
        }
        
        public void SetEnabled(bool isEnabled)
        {
            IsEnabled = isEnabled;
            
            if (IsEnabled)
            {
                // Reapplies the last stored value straight away, with no animation.
                SetProgress(_currentValue);
            }
            else
            {
                for (var i = 0; i < _items.Count; i++)
                {
                    _items[i].SetActive(false);
                }
            }
        }

        public Task SetProgressAsync(int value, CancellationToken token) {
            // Clamped and stored before the enabled check, so a later SetEnabled(true) shows the
            // newest value. Example with 7 items: a value of 9 becomes 7, and a value of 3 lights
            // indices 0 to 2.
            _currentValue = System.Math.Min(_items.Count, value);
            
            if(IsEnabled is false) return Task.CompletedTask;
            
            // Each item is updated at the same time, and items already in their target state
            // complete at once.
            return Task.WhenAll(_items.Select((item, index) => item.SetActiveAsync(index < _currentValue, token)));
        }

        private void SetProgress(int value)
        {
            _currentValue = System.Math.Min(_items.Count, value);
            
            _items.ForEach((item, index) =>
            {
                item.SetActive(index < _currentValue);
            });
        }
    }
}
