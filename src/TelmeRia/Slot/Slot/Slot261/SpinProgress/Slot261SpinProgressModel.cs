/*
 * Stores one spin progress item per bet in a list and finds items with the item's own bet
 * comparison. Get falls back to a shared default item with zero progress and no sticky indexes, so
 * callers never receive null. Set replaces an existing item for the same bet in place, keeping its
 * position, or appends a new one. IsCompleted is true only when the progress equals the configured
 * size exactly.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Slot.Slot261.SpinProgress
{
    public class Slot261SpinProgressModel
    {
        private readonly int _progressSize;
        private readonly Slot261SpinProgressItemModel _default = new Slot261SpinProgressItemModel(0, 0, System.Array.Empty<IconIndex>());
        private readonly IList<Slot261SpinProgressItemModel> _items = new List<Slot261SpinProgressItemModel>();

        public Slot261SpinProgressModel(int progressSize)
        {
            _progressSize = progressSize;
        }

        private bool TryGetItem(double betValue, out Slot261SpinProgressItemModel result)
        {
            // This is a linear scan, and the first matching item wins.
            result = _items.FirstOrDefault(i => i.BetEquals(betValue));
            return result != null;
        }

        public Slot261SpinProgressItemModel Get(double betValue)
        {
            return TryGetItem(betValue, out var result) ? result : _default;
        }
        
        public void Set(Slot261SpinProgressItemModel item)
        {
            if (TryGetItem(item.BetValue, out var result))
            {
                var index = _items.IndexOf(result);
                _items[index] = item;
                return;
            }
            
            _items.Add(item);
        }

        public bool IsCompleted(double betValue)
        {
            return Get(betValue).ProgressValue == _progressSize;
        }
        
        public void Remove(double betValue)
        {
            if (TryGetItem(betValue, out var result))
                _items.Remove(result);
        }
    }
}
