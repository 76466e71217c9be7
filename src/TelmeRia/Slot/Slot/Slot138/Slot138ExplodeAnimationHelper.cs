/*
 * Reports which board cells take part in the wild explosion by passing the substitute holder's
 * activated icons to the finder. Nothing is cached, so every call runs a new search.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot138
{
    using System.Collections.Generic;

    internal class Slot138ExplodeAnimationHelper
    {
        private readonly IIconsFinder _finder;
        private readonly ISubstituteIconsHolder _iconsHolder;

        public Slot138ExplodeAnimationHelper(IIconsFinder finder, ISubstituteIconsHolder iconsHolder)
        {
            _finder = finder;
            _iconsHolder = iconsHolder;
        }

        /// <summary>
        /// Runs a full GetIcons search just to test whether it is empty, so the finder runs once
        /// per call.
        /// </summary>
        public bool IsExplodeAnimation()
        {
            return GetIcons().Any();
        }

        public IList<IconIndex> GetIcons()
        {
            return _finder.FindIcons(_iconsHolder.ActivatedIcons);
        }
    }
}
