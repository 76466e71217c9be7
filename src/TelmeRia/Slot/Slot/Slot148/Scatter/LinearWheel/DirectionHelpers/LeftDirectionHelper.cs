/*
 * Moves the wheel's items toward decreasing X. Move shifts every item left by the step. Once the
 * queue head has fully passed the first holder, Swap puts it after the last item, so the strip
 * repeats without end. Sector detection and stop distance compare world X with the stop holder.
 */
using Monosyne;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.DirectionHelpers
{
    public class LeftDirectionHelper : BaseDirectionHelper, IDirectionHelper
    {
        private readonly object _lockObj = new object();

        /// <summary>
        /// True once the head's right edge (X plus width) has reached or passed the first holder's
        /// X, so the item is fully out of view.
        /// </summary>
        public bool IsNeedSwap => Items.Peek().X + ItemWidth <= GetSwapHolder().X;

        public LeftDirectionHelper(IList<HolderItem> holders, IList<IMovableItem> items,
            IStopHolderItem stopHolder, IWheelOfFortuneParameters parameters) : base(holders, stopHolder, parameters)
        {
            Items = new Queue<IMovableItem>(items);
        }

        public virtual int GetCurrentSector()
        {
            float holderPosition = StopHolder.WorldX;
            // Takes the first item, in queue order, whose world span from WorldX to WorldX plus
            // width contains the stop holder's world X. Both ends are inclusive, so at a shared
            // edge the earlier item wins.
            var item = Items.FirstOrDefault(candidate => candidate.WorldX <= holderPosition
                                                    && holderPosition <= candidate.WorldX + ItemWidth);

            return item?.Id ?? UndefinedSector;
        }

        public HolderItem GetSwapHolder() => Holders.First();

        public void Move(double delta)
        {
            foreach (var item in Items)
            {
                var position = item.Position;
                item.Position = new Vector2D((float) (position.X - delta), position.Y);
            }
        }

        public bool TryGetDelta(int sector, float currentDelta, out float delta)
        {
            // The sector must be an existing item Id, or First throws.
            var item = Items.First(candidate => candidate.Id == sector);
            // This is the distance the item's left edge still has to travel left to reach the stop
            // holder. It is accepted only if it is positive and smaller than the planned step, so
            // the final step lands exactly on it.
            delta = item.WorldX - StopHolder.WorldX;

            return delta > 0 && delta < currentDelta;
        }

        public void Swap()
        {
            lock (_lockObj)
            {
                // The recycled item goes one width right of the current tail: a tail at 300 with
                // width 100 puts it at 400.
                float x = Items.Last().X + ItemWidth;
                SwapItem(x);
            }
        }

        /// <summary>
        /// Target minus current; a negative result is wrapped by the base helper.
        /// </summary>
        public bool IsDecelerationActive(int sector) => IsDecelerationActiveItem(() => sector - GetCurrentSector());
    }
}
