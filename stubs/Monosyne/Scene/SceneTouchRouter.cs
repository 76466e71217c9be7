// Stand-in for the engine's scene input: hands each touch of the platform's touch panel, turned from screen pixels
// into the game's projection, to the visible widgets (V3) and touchable scene objects (V2, also those hung in a V3
// tree) under it, top-most first, until one accepts it. The nodes a touch went down on get the rest of it: its moves
// and its release, a long touch once it is held in place for LongTouchTime of game time, and on release a swipe
// (moved TouchSlop pixels or more within SwipeTime) or a tap (released in place before a long touch).
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne.Events;
using Monosyne.Graphics;
using Monosyne.Input;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace Monosyne.Scene
{
    public class SceneTouchRouter : AbstractTouchTranslator
    {
        /// <summary>How long (ms) a touch is held in place before it is a long touch.</summary>
        public const int LongTouchTime = 500;

        /// <summary>How far (screen pixels) a touch moves before it is no longer in place.</summary>
        public const int TouchSlop = 20;

        /// <summary>Within how long (ms) a touch that moved must be lifted to be a swipe.</summary>
        public const int SwipeTime = 300;

        private readonly Game _game;
        private readonly Dictionary<Touch, Gesture> _gestures = new Dictionary<Touch, Gesture>();

        public SceneTouchRouter(Game game, ITouchPanel touchPanel) : base(touchPanel)
        {
            _game = game;
            touchPanel.Down += OnDown;
            touchPanel.Move += OnMove;
            touchPanel.Up += OnUp;
            game.FramePulsate += OnFrame;
        }

        private void OnDown(Touch touch)
        {
            var world = ToWorld(_game, touch.Location);
            var gesture = new Gesture();
            var e = new TouchEvent(touch);
            foreach (var target in TargetsOnTop())
            {
                if (e.IsAccepted) break;
                if (target is WidgetNode widget && !widget.Disabled && widget.IsInPoint(world) ||
                    target is SceneObject scene && Contains(scene, world))
                {
                    gesture.Targets.Add(target);
                    Deliver(target, e);
                }
            }
            _gestures[touch] = gesture;
        }

        private void OnMove(Touch down, Touch current)
        {
            if (!_gestures.TryGetValue(down, out var gesture)) return;
            gesture.Moved |= !InPlace(down, current);
            Send(gesture, new MoveEvent(current, down));
        }

        private void OnUp(Touch down, Touch current)
        {
            if (!_gestures.Remove(down, out var gesture)) return;
            gesture.Moved |= !InPlace(down, current);
            Send(gesture, new UpEvent(current));
            if (gesture.Moved && gesture.Held < SwipeTime) Send(gesture, new SwipeEvent(current, Direction(down, current)));
            else if (!gesture.Moved && !gesture.Long) Send(gesture, new TapEvent(current));
        }

        private void OnFrame(float elapsed)
        {
            foreach (var pair in _gestures.ToArray())
            {
                var gesture = pair.Value;
                gesture.Held += elapsed;
                if (gesture.Moved || gesture.Long || gesture.Held < LongTouchTime) continue;
                gesture.Long = true;
                Send(gesture, new LongTouchEvent(pair.Key));
            }
        }

        /// <summary>Hands the event to the nodes the touch went down on, top-most first, until one accepts it.</summary>
        private static void Send(Gesture gesture, AbstractTouchEvent e)
        {
            foreach (var target in gesture.Targets)
            {
                if (e.IsAccepted) return;
                Deliver(target, e);
            }
        }

        private static void Deliver(object target, AbstractTouchEvent e)
        {
            if (target is WidgetNode widget) widget.SendEvent(e);
            else ((SceneObject) target).SendEvent(e);
        }

        /// <summary>The visible widgets and touchable scene objects of the game, top-most (drawn last) first; a component
        /// the game has covered takes no input.</summary>
        private List<object> TargetsOnTop()
        {
            var targets = new List<object>();
            foreach (var component in _game.Children)
            {
                if (_game.IsCovered(component)) continue;
                if (component is AbstractNode node) Collect(node, targets);
                else if (component is SceneObject scene) Collect(scene, targets);
            }
            targets.Reverse();
            return targets;
        }

        private static void Collect(AbstractNode node, List<object> targets)
        {
            if (!node.Visible) return;
            if (node is WidgetNode) targets.Add(node);
            foreach (var child in node.Children) Collect(child, targets);
            // A V2 subtree hung in the V3 tree (drawn after the node's own children).
            if (node is V2ToV3Migration.Node2SceneObject holder) Collect(holder.SceneObject, targets);
        }

        private static void Collect(SceneObject scene, List<object> targets)
        {
            if (!scene.Visible) return;
            if (scene.IsTouchable) targets.Add(scene);
            foreach (var child in scene.Children) Collect(child, targets);
        }

        private static bool Contains(SceneObject scene, Point world)
        {
            var local = scene.CalculateWorldToLocal(new Vector2D(world.X, world.Y));
            var area = scene.TouchableArea;
            return local.X >= area.X && local.X < area.X + area.Width && local.Y >= area.Y && local.Y < area.Y + area.Height;
        }

        private static bool InPlace(Touch down, Touch current)
        {
            return System.Math.Abs(current.Location.X - down.Location.X) < TouchSlop &&
                   System.Math.Abs(current.Location.Y - down.Location.Y) < TouchSlop;
        }

        /// <summary>The way the touch went, along its longer side (screen y grows downwards).</summary>
        private static SwipeDirection Direction(Touch down, Touch current)
        {
            int dx = current.Location.X - down.Location.X, dy = current.Location.Y - down.Location.Y;
            if (System.Math.Abs(dx) >= System.Math.Abs(dy)) return dx > 0 ? SwipeDirection.Right : SwipeDirection.Left;
            return dy > 0 ? SwipeDirection.Down : SwipeDirection.Up;
        }

        /// <summary>Screen pixels of the game's view port (the whole display before the start) into the default projection;
        /// a game on no platform has no screen, and its touches are in the projection already.</summary>
        internal static Point ToWorld(Game game, Point screen)
        {
            var viewPort = game.ViewPort;
            if (viewPort.Equals(ViewPort.Empty))
            {
                if (game.Platform == null) return screen;
                var mode = game.Platform.GameView.CurrentDisplayMode;
                viewPort = new ViewPort(0, 0, mode.Width, mode.Height);
            }
            var projection = Game.DefaultProjection;
            return new Point(
                (int) (projection.X + (screen.X - viewPort.Left) * projection.Width / viewPort.Width),
                (int) (projection.Y + (screen.Y - viewPort.Top) * projection.Height / viewPort.Height));
        }

        /// <summary>A touch on its way: the nodes it went down on, how long (ms) it has been held, whether it left
        /// its place and whether it was a long touch.</summary>
        private class Gesture
        {
            public readonly List<object> Targets = new List<object>();
            public float Held;
            public bool Moved;
            public bool Long;
        }
    }
}
