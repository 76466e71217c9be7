/*
 * Keeps movable icons on a grid, one per Point, and pins them onto re-spin reel engines. AddIcon
 * records an icon, places its node where the engine reports, parents it to that engine's holder
 * and hides the engine's own stopped entity there. RemoveIcon drops the entry and disposes the
 * node. MoveAsync moves nothing and returns a completed task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.Engine;
using Monosyne;
using Monosyne.Entities;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot262.StickyIcons
{
    internal class Slot262IconMovementController : IIconMovementController, IDisposable
    {
        public IList<Point> ExistingPositions => _icons.Keys.ToList();
        
        private readonly IDictionary<Point, IMovableIcon> _icons = new Dictionary<Point, IMovableIcon>();
        private readonly ISlot262EngineProvider _engineProvider;
        
        public Slot262IconMovementController(ISlot262EngineProvider engineProvider)
        {
            _engineProvider = engineProvider;
        }

        public void AddIcon(IMovableIcon icon, Point position)
        {
            // A second icon at a taken position throws before anything is stored or moved.
            if (IsExists(position))
                throw new InvalidOperationException();

            _icons.Add(position, icon);
            SetIconPosition(icon, position);
        }

        public void Dispose() => RemoveIcons();

        /// <summary>
        /// Throws KeyNotFoundException for an empty position, so check IsExists first.
        /// </summary>
        public IMovableIcon GetIcon(Point position) => _icons[position];

        public bool IsExists(Point position) => _icons.ContainsKey(position);

        public System.Threading.Tasks.Task MoveAsync(Point source, Point target, System.Threading.CancellationToken token) => System.Threading.Tasks.Task.CompletedTask;

        public void RemoveIcon(Point position)
        {
            if (!_icons.TryGetValue(position, out var movable))
                return;
            
            _icons.Remove(position);
            movable.Node.RemoveFromParentAndDispose();
        }

        /// <summary>
        /// The keys are copied first because RemoveIcon changes the dictionary, which would break
        /// an enumeration over it.
        /// </summary>
        public void RemoveIcons() => _icons.Keys.ToList().ForEach(x => RemoveIcon(x));

        private void SetIconPosition(IMovableIcon icon, Point position)
        {
            // Y picks the engine and holder, and X is kept with Y set to 0: position (2, 3) uses
            // engine 3 and holder 3 and asks that engine about point (2, 0).
            var reel = _engineProvider.RespinReelEngines[position.Y];
            var reelHolder = _engineProvider.RespinReelEngineHolders[position.Y];

            var reelPosition = new Point(position.X, 0);
            var iconPosition = reel.GetIconPositionOnReels(reelPosition);
            icon.Node.TransformModel.Position = iconPosition;
            icon.CurrentPosition = position;
            reelHolder.AddChild(icon.Node);

            // Hides the engine's entity at the same spot so it does not show under the sticky
            // icon.
            HideEntity(reel, reelPosition);
        }

        private void HideEntity(ReelEngine engine, Point position)
        {
            var entity = engine.GetForceStopedEntity(position.X, position.Y);
            if (entity != null)
                engine.SetVisible(entity, false);
        }
    }
}
