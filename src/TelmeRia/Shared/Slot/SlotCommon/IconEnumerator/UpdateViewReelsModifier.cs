using System.Collections.Generic;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Shared.Slot.SlotCommon.IconEnumerator
{
    /// <summary>
    /// Writes the given icons into the view reels, each at its reel and line.
    /// </summary>
    public class UpdateViewReelsModifier : IViewReelsModifier
    {
        private readonly IList<IconIndex> _icons;

        public UpdateViewReelsModifier(IList<IconIndex> icons)
        {
            _icons = icons;
        }

        public void Modify(List<List<int>> viewReels)
        {
            foreach (var icon in _icons)
            {
                viewReels[icon.Reel][icon.Line] = icon.DrawableIndex;
            }
        }
    }
}
