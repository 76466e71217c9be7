using TelmeRia.Core.BaseGame;

namespace TelmeRia.Shared.Slot.SlotCommon
{
    /// <summary>
    /// Makes replaceable icons for a field of the given reel count, from reel and line or from a
    /// position counted row by row.
    /// </summary>
    public class ReplaceableIconFactory
    {
        private readonly int _reelCount;

        public ReplaceableIconFactory(int reelCount)
        {
            _reelCount = reelCount;
        }

        public ReplaceableIcon Create(int reel, int line, int iconId)
        {
            return new ReplaceableIcon(reel, line, iconId, _reelCount);
        }

        public ReplaceableIcon Create(int position, int iconId)
        {
            return new ReplaceableIcon(position % _reelCount, position / _reelCount, iconId, _reelCount);
        }

        /// <summary>
        /// The icon's cell, with another icon id.
        /// </summary>
        public ReplaceableIcon Create(IconIndex icon, int iconId)
        {
            return new ReplaceableIcon(icon.Reel, icon.Line, iconId, _reelCount);
        }
    }
}
