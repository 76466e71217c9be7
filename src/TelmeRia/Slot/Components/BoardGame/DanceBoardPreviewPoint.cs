/*
 * A preview board point with no visuals. Its enabled and upgraded flags are plain stored values,
 * and its highlight and win actions are empty intervals that finish without doing anything.
 */
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Components.BoardGame
{
    public class DanceBoardPreviewPoint : DanceBoardPointBase
    {
        public override bool IsEnabled { get; set; }
        
        public override bool IsUpgraded { get; set; }

        public DanceBoardPreviewPoint(int index, AbstractNode pivot, DanceBoardFeatureType featureType) 
            : base(index, pivot, featureType)
        {
        }

        public override AbstractIntervalAction GetHighlightAction(bool value)
        {
            return new EmptyIntervalAction();
        }

        public override AbstractIntervalAction GetWinAction()
        {
            return new EmptyIntervalAction();
        }
    }
}
