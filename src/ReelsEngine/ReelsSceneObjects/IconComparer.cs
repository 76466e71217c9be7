/*
 * Orders icon entries by vertical position, then by each icon's draw order when the positions tie
 * and both entries have an icon.
 */
using System;
using System.Collections.Generic;
using Monosyne.Scene.Common;

namespace ReelsEngine.ReelsSceneObjects
{
    internal class IconComparer : IComparer<IconsInfo>
    {
        public int Compare(IconsInfo x, IconsInfo y)
        {
            var position = x.Position.Y.CompareTo(y.Position.Y);
            if (position != 0 || x.Icon == null || y.Icon == null) return position;
            return x.Icon.DrawOrder.CompareTo(y.Icon.DrawOrder);
        }
    }
}
