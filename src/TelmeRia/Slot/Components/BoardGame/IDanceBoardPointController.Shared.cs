/*
 * One board point: its index, feature type and pivot node, settable enabled and upgraded flags,
 * and interval actions for highlighting on or off and for a win.
 */
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Components.BoardGame
{
   public interface IDanceBoardPointController
   {
      int Index { get; }

      bool IsEnabled { get; set; }

      bool IsUpgraded { get; set; }

      AbstractNode Pivot { get; }

      DanceBoardFeatureType FeatureType { get; }

      AbstractIntervalAction GetHighlightAction(bool value);

      AbstractIntervalAction GetWinAction();
   }
}
