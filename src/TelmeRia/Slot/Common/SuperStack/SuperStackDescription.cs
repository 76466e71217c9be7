using System.Collections.Generic;
using Monosyne;

namespace TelmeRia.Slot.Common.SuperStack
{
    /// <summary>
    /// A block of stack icons found on the visible reels: its top left cell (X is the reel, Y the row),
    /// its size in reels and rows, the icons in it, and the stack icons left outside it. An invalid
    /// description means no block was found.
    /// </summary>
    public class SuperStackDescription
    {
        public static readonly SuperStackDescription Invalid =
            new SuperStackDescription(false, new Point(0, 0), new Size(0, 0), -1, new List<IconInfo>(), new List<IconInfo>());

        public bool IsValid { get; }

        public Point Position { get; }

        public Size Size { get; }

        /// <summary>
        /// Icon of the block's top left cell, which names the block's video and sound.
        /// </summary>
        public int IconId { get; }

        public IList<IconInfo> StackIcons { get; }

        public IList<IconInfo> AdditionalIcons { get; }

        public SuperStackDescription(bool isValid, Point position, Size size, int iconId, IList<IconInfo> stackIcons,
            IList<IconInfo> additionalIcons)
        {
            IsValid = isValid;
            Position = position;
            Size = size;
            IconId = iconId;
            StackIcons = stackIcons;
            AdditionalIcons = additionalIcons;
        }
    }
}
