/*
 * Shared base for board points. It holds an immutable index, pivot node and feature type, and
 * leaves the enabled and upgraded state and the highlight and win actions to subclasses.
 */
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Components.BoardGame
{
    public abstract class DanceBoardPointBase : IDanceBoardPointController
    {
        public int Index { get; }
        /// <summary>
        /// Virtual, so subclasses may supply the pivot differently.
        /// </summary>
        public virtual AbstractNode Pivot { get; }
        public DanceBoardFeatureType FeatureType { get; }

        public abstract bool IsEnabled { get; set; }
        public abstract bool IsUpgraded { get; set; }
        
        public DanceBoardPointBase(int index, AbstractNode pivot, DanceBoardFeatureType featureType)
        {
            Index = index;
            Pivot = pivot;
            FeatureType = featureType;
        }

        public abstract AbstractIntervalAction GetHighlightAction(bool value);

        public abstract AbstractIntervalAction GetWinAction();
    }
}
