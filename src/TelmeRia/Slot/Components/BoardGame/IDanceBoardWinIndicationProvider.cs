/*
 * Returns a win interval action chosen by the feature type and whether the point is upgraded.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Components.BoardGame
{
   public interface IDanceBoardWinIndicationProvider
   {
      AbstractIntervalAction GetWinAction(DanceBoardFeatureType type, bool isUpgraded);
   }
}
