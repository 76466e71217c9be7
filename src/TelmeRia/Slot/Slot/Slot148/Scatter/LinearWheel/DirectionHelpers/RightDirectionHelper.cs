/*
 * Mirror of the leftward helper, for movement toward increasing X. Items are queued in reverse and
 * Move adds the step. Once the head is one width past the last holder, Swap places it one width
 * left of the tail. Hit tests and stop distance compare world X with the stop holder.
 */
using Monosyne;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.DirectionHelpers
{
    public class RightDirectionHelper : BaseDirectionHelper, IDirectionHelper
    {
        private readonly object _lockObj = new object();

        /// <summary>
        /// True once the head's left edge is at or beyond the last holder's X plus one width, so it
        /// has left the strip on the right.
        /// </summary>
        public bool IsNeedSwap => Items.Peek().X >= GetSwapHolder().X + ItemWidth;

        public RightDirectionHelper(IList<HolderItem> holders, IList<IMovableItem> items,
            IStopHolderItem stopHolder, IWheelOfFortuneParameters parameters) : base(holders, stopHolder, parameters)
        {
            // Reversed so that Peek gives the last list item, the first to exit when moving right,
            // and Last() gives the first list item.
            Items = new Queue<IMovableItem>(items.Reverse());
        }

        public virtual int GetCurrentSector()
        {
            float holderPosition = StopHolder.WorldX;
            // Matches an item whose left edge lies between the holder's world X and one width past
            // it, both ends inclusive.
            var item = Items.FirstOrDefault(candidate => holderPosition <= candidate.WorldX
                                                    && candidate.WorldX <= holderPosition + ItemWidth);

            return item?.Id ?? UndefinedSector;
        }

        public HolderItem GetSwapHolder() => Holders.Last();

        public void Move(double delta)
        {
            foreach (var item in Items)
            {
                var position = item.Position;
                item.Position = new Vector2D((float) (position.X + delta), position.Y);
            }
        }

        public bool TryGetDelta(int sector, float currentDelta, out float delta)
        {
            var item = Items.First(candidate => candidate.Id == sector);
            // Positive while the item is still left of the stop holder; accepted only when smaller
            // than the planned step.
            delta = StopHolder.WorldX - item.WorldX;

            return delta > 0 && delta < currentDelta;
        }

        public void Swap()
        {
            lock (_lockObj)
            {
                // A tail at 0 with width 100 places the recycled item at -100.
                float x = Items.Last().X - ItemWidth;
                SwapItem(x);
            }
        }

        /// <summary>
        /// Current minus target, the reverse order of LeftDirectionHelper; a negative result is
        /// wrapped by the base helper.
        /// </summary>
        public bool IsDecelerationActive(int sector) => IsDecelerationActiveItem(() => GetCurrentSector() - sector);
    }
}
