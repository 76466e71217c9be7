using System.Collections.Generic;

namespace TelmeRia.Slot.Components.BoardGame
{
    public static class DanceBoardFeatureTypeExtensions
    {
        /// <summary>
        /// Whether the feature's id is one of the given feature ids (the config's featured types, or the
        /// types a move looks for).
        /// </summary>
        public static bool IsPresent(this DanceBoardFeatureType featureType, IList<int> featureTypes)
        {
            return featureTypes.Contains((int)featureType);
        }
    }
}
