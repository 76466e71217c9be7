/*
 * Immutable pair of an icon id and an icon model that records which landed icons have already been
 * processed.
 */
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot280.Landing
{
    internal class Slot280ProcessedIcon
    {
        public int IconId { get; }
        public IIconModel IconModel { get;  }

        public Slot280ProcessedIcon(int iconId, IIconModel iconModel)
        {
            IconId = iconId;
            IconModel = iconModel;
        }
    }
}
