using System.Collections.Generic;

namespace TelmeRia.Slot.LongIcons
{
    /// <summary>
    /// Long icons on the reels: a long icon of Length cells is drawn as parts icon*100+1 (its top) to
    /// icon*100+Length (see LongIconEnumerator), the top part playing the animation of the whole icon.
    /// </summary>
    public static class LongIconLineUtils
    {
        /// <summary>
        /// The drawable index of the long icon's top part; its next parts follow it one by one.
        /// </summary>
        public static int GetLongIconIndex(this int iconIndex)
        {
            return iconIndex * 100 + 1;
        }

        /// <summary>
        /// The row of the top part of the long icon that covers the given line of the reel. A run of
        /// the icon holds whole long icons counted from its top, but a run cut by the top of the view
        /// is counted from its bottom, so its top part can be above the view (a negative row).
        /// </summary>
        public static int GetCorrectLongIconLine(int drawableIndex, int line, int length, List<int> viewReel)
        {
            var top = line;
            while (top > 0 && viewReel[top - 1] == drawableIndex)
            {
                top--;
            }

            var bottom = line;
            while (bottom < viewReel.Count - 1 && viewReel[bottom + 1] == drawableIndex)
            {
                bottom++;
            }

            if (top == 0 && bottom < viewReel.Count - 1)
            {
                return line + (bottom - line) % length - (length - 1);
            }

            return line - (line - top) % length;
        }
    }
}
