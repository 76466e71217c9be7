/*
 * Stands in for a board point that shares another point's visuals. It reports its own index and
 * delegates pivot, feature type, upgraded state and actions to the inner controller.
 */
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Components.BoardGame
{
    public class DanceBoardReferencePointController : IDanceBoardPointController
    {
        private readonly IDanceBoardPointController _innerController;

        public int Index { get; }

        public bool IsEnabled
        {
            get => _innerController.IsEnabled;
            // Writes are ignored, so path highlighting and reset never change the inner point
            // through this wrapper; only the inner point's own entry does.
            set { }
        }

        public bool IsUpgraded
		{
            get => _innerController.IsUpgraded;
            // Upgrades pass through, so upgrading via this index changes the inner point's tile.
            set => _innerController.IsUpgraded = value;
        }

        public AbstractNode Pivot => _innerController.Pivot;

        public DanceBoardFeatureType FeatureType => _innerController.FeatureType;

        public DanceBoardReferencePointController(IDanceBoardPointController innerController, int index)
        {
            _innerController = innerController;
            Index = index;
        }

        public AbstractIntervalAction GetHighlightAction(bool value)
        {
            return _innerController.GetHighlightAction(value);
        }

        public AbstractIntervalAction GetWinAction()
        {
            return _innerController.GetWinAction();
        }
    }
}
