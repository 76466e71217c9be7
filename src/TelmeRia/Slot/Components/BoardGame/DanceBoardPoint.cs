/*
 * A board point drawn by a tile node's state machine. Enabling posts "show" or "dimmed",
 * highlighting waits on "up" or "show", and a win waits on "win". When the point is both
 * upgradable and upgraded, each state name gets the upgrade suffix.
 */
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace TelmeRia.Slot.Components.BoardGame
{
    public class DanceBoardPoint : DanceBoardPointBase
    {
        private readonly bool _isUpgradable;
        private readonly string _upgradeSuffix;

        protected bool _isEnabled;
        private bool _isUpgraded;

        protected readonly ControlNode Tile;

        public override bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                Enable(_isEnabled);
            }
        }

        public override bool IsUpgraded
        {
            get => _isUpgraded;
            set
            {
                _isUpgraded = value;
                // Re-posts the current enabled state so the tile switches to or from the suffixed
                // state. If IsEnabled was never set, _isEnabled is false and "dimmed" is posted.
                Enable(_isEnabled);
            }
        }

        public DanceBoardPoint(int index, AbstractNode pivot, DanceBoardFeatureType featureType, ControlNode tile, 
                               bool isUpgradable, string upgradeSuffix) : base(index, pivot, featureType)
        {
            Tile = tile;
            _isUpgradable = isUpgradable;
            _upgradeSuffix = upgradeSuffix;
        }

        private void Enable(bool value)
        {
            var state = value ? "show" : "dimmed";
            var resolvedState = ResolveState(state);
            Tile.PostStateMachineEvent(resolvedState);
        }

        public override AbstractIntervalAction GetHighlightAction(bool value)
        {
            var state = value ? "up" : "show";
            var resolvedState = ResolveState(state);
            return Tile.PostStateMachineEventAndWait(resolvedState);
        }

        public override AbstractIntervalAction GetWinAction()
        {
            return Tile.PostStateMachineEventAndWait(ResolveState("win"));
        }

        private string ResolveState(string state)
        {
            // For example, with upgradable and upgraded both true, "show" becomes "show" plus the
            // suffix. If either is false, the name is unchanged.
            return _isUpgradable && _isUpgraded ? state + _upgradeSuffix : state;
        }
    }
}
