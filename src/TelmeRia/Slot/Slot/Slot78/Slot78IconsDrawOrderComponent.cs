/*
 * Sets the icon draw-order comparer. It combines a comparer that singles out the upper static icon
 * ids with a batch comparer over the id groups {1,2,5,6,7,8} and {9..14}, passed in that order.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot78
{
    internal class Slot78IconsDrawOrderComponent : DefaultIconsDrawOrderComponent
    {
        public Slot78IconsDrawOrderComponent(List<int> upperStaticIcons) : base(upperStaticIcons)
        {
        }

        protected override void CreateStaticIconsComparer()
        {
            _gameEnvironment.IconRenderObject.IconDrawOrderComparer =
                new CompositeComparer<IconsInfo>(
                    new CustomizeableIconComparer(i => _upperStaticIcons.Contains(i.Id),
                        CustomizeableIconComparer.CompareSpecialIcons),
                    new GroupedByBatchIconComparer(new [] { new[] { 1, 2, 5, 6, 7, 8 }, new[] { 9, 10, 11, 12, 13, 14 } }));
        }
    }
}
