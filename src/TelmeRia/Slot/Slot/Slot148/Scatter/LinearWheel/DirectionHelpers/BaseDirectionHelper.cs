/*
 * Base for the wheel's direction helpers: it keeps the holder slots, the stop marker, the tuning
 * parameters and a queue of items that subclasses fill. Subclasses recycle the queue head to the
 * far end through SwapItem and ask IsDecelerationActiveItem whether the target sector is near
 * enough to start slowing.
 */
using Monosyne;
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.DirectionHelpers
{
    public abstract class BaseDirectionHelper
    {
        protected const int UndefinedSector = -1;

        protected readonly IList<HolderItem> Holders;
        protected readonly IStopHolderItem StopHolder;
        protected readonly IWheelOfFortuneParameters Parameters;

        protected Queue<IMovableItem> Items;

        protected float ItemWidth => StopHolder.Width;
        protected virtual int ItemsCount => Items.Count;

        protected BaseDirectionHelper(IList<HolderItem> holders, IStopHolderItem stopHolder,
            IWheelOfFortuneParameters parameters)
        {
            Holders = holders;
            StopHolder = stopHolder;
            Parameters = parameters;
        }

        protected void SwapItem(float x)
        {
            var item = Items.Dequeue();
            item.Position = new Vector2D(x, item.Y);
            Items.Enqueue(item);
        }

        /// <summary>
        /// A negative distance is wrapped by the item count, so with 10 items -3 becomes 7; the
        /// result is then compared with StartDecelerationItemsCount, 5 in
        /// Slot148WheelOfFortuneParameters.
        /// </summary>
        protected bool IsDecelerationActiveItem(Func<int> getDelta)
        {
            int delta = getDelta.Invoke();
            if (delta < 0)
                delta += ItemsCount;

            return delta <= Parameters.StartDecelerationItemsCount;
        }
    }
}
