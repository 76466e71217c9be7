/*
 * Immutable record tying a set of icon ids to a file name and an animated flag; equality for it is
 * defined by Slot280AdditionalIconsComparer.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot280.IconModel
{
    internal class Slot280AdditionalIcons
    {
        public IList<int> IconIds { get; }
        public string FileName { get; }
        public bool IsAnimated { get; }

        public Slot280AdditionalIcons(IList<int> iconIds, string fileName, bool isAnimated)
        {
            IconIds = iconIds;
            FileName = fileName;
            IsAnimated = isAnimated;
        }
    }
}
