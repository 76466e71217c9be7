using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.EntityTools;
using Slots.Common.Utils.AnimatePropertyActions;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Scene;

namespace TelmeRia.Shared.Slot.Components.MovableIcons
{
    /// <summary>
    /// Movable icons over the reels area: each stands in the slot scene's node named by the container name, at
    /// its cell (reel times the symbol width, line times the symbol height). An icon that moves leaves the empty
    /// icon on the reel cell it came from and gives the reel cell it reaches the icon that cell it came from
    /// showed.
    /// </summary>
    public class ReelsAreaIconMovementController : IIconMovementController
    {
        private const float MoveDuration = 1000;

        protected readonly IFramePulse _framePulse;
        protected readonly IReelEngine _reelEngine;
        protected readonly ISlotSceneProvider _slotSceneProvider;
        protected readonly string _containerName;
        protected readonly int _emptyIconId;
        protected readonly Dictionary<Point, IMovableIcon> _icons = new Dictionary<Point, IMovableIcon>();

        public IList<Point> ExistingPositions => _icons.Keys.ToList();

        public ReelsAreaIconMovementController(IFramePulse framePulse, IReelEngine reelEngine, ISlotSceneProvider slotSceneProvider,
            string containerName, int emptyIconId)
        {
            _framePulse = framePulse;
            _reelEngine = reelEngine;
            _slotSceneProvider = slotSceneProvider;
            _containerName = containerName;
            _emptyIconId = emptyIconId;
        }

        public void AddIcon(IMovableIcon icon, Point position)
        {
            _slotSceneProvider.SlotScene.BfSearch<ContainerNode>(_containerName).AddChild(icon.Node);
            icon.Node.TransformModel.Position = GetIconPosition(position);
            icon.CurrentPosition = position;
            _icons.Add(position, icon);
        }

        public IMovableIcon GetIcon(Point position)
        {
            return _icons[position];
        }

        public bool IsExists(Point position)
        {
            return _icons.ContainsKey(position);
        }

        public virtual async Task MoveAsync(Point source, Point target, CancellationToken token)
        {
            var icon = GetIcon(source);
            var iconId = GetIconId(source);
            _icons.Remove(source);

            await _framePulse.StartActionAsync(new SequenceInterval(
                GetSetIconAction(source, _emptyIconId),
                GetMoveAction(icon.Node, GetIconPosition(target)),
                GetSetIconAction(target, iconId)), token);

            _icons.Add(target, icon);
            icon.CurrentPosition = target;
        }

        public void RemoveIcon(Point position)
        {
            _icons[position].Dispose();
            _icons.Remove(position);
        }

        public void RemoveIcons()
        {
            foreach (var icon in _icons.Values)
            {
                icon.Dispose();
            }

            _icons.Clear();
        }

        public void Dispose()
        {
            RemoveIcons();
        }

        protected Vector2D GetIconPosition(Point position)
        {
            return _reelEngine.GetIconPositionOnReels(position);
        }

        /// <summary>
        /// The icon the stopped reels show at the cell (X the reel, Y the line).
        /// </summary>
        protected virtual int GetIconId(Point position)
        {
            return _reelEngine.GetStopedIconIndex(position.X, position.Y);
        }

        protected virtual InterpolateIntervalAction<Vector2D> GetMoveAction(AbstractNode source, Vector2D targetPosition)
        {
            return ((InterpolateIntervalAction<Vector2D>)new MoveToPositionActionV3(source, targetPosition, MoveDuration))
                .WithInterpolateFunction(Vector2D.LinearInterpolationDelegate);
        }

        protected virtual AbstractIntervalAction GetSetIconAction(Point position, int iconId)
        {
            return new FuncIntervalAction(() => _reelEngine.SetIconId(position.X, position.Y, iconId), true);
        }
    }
}
