/*
 * Data holders: Slot260ExplosiveIconsModel wraps a list of item models, and each item pairs a grid
 * IconIndex with its ExplosiveIconInfo timer. The list is stored as given, not copied.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using Slots.Common.API.Model.Machine.Features.ExplosiveIconsFeature;

namespace TelmeRia.Slot.Slot.Slot260.ExplosiveIcons
{
    public class Slot260ExplosiveIconsModel
    {
        public IList<Slot260ExplosiveIconsItemModel> Icons { get; }

        public Slot260ExplosiveIconsModel(IList<Slot260ExplosiveIconsItemModel> icons)
        {
            Icons = icons;
        }
    }

    public class Slot260ExplosiveIconsItemModel
    {
        public IconIndex ExplosiveIconIndex { get; }
        /// <summary>
        /// Controllers read Activated, Count and Exploded from this object to choose the text,
        /// countdown and whether to create the icon.
        /// </summary>
        public ExplosiveIconInfo ExplosiveIconInfo { get; }

        public Slot260ExplosiveIconsItemModel(IconIndex explosiveIconIndex, ExplosiveIconInfo explosiveIconInfo)
        {
            ExplosiveIconIndex = explosiveIconIndex;
            ExplosiveIconInfo = explosiveIconInfo;
        }
    }
}
