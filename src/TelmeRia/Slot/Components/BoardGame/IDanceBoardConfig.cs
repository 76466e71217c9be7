/*
 * Board game setup: an int-keyed map of point feature types, preview and regular name conventions,
 * an int-to-int map of reference points and a list of featured types.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Components.BoardGame
{
   public interface IDanceBoardConfig
   {
      IDictionary<int, DanceBoardFeatureType> PointFeatures { get; }

      IDanceBoardNameConvention PreviewNameConvention { get; }

      IDanceBoardNameConvention NameConvention { get; }

      IDictionary<int, int> ReferencePoints { get; }

      IList<int> FeaturedFeatureTypes { get; }
   }
}
