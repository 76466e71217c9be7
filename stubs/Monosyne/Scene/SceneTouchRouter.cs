// Stand-in for the engine's scene input: hands each touch of the platform's touch panel, turned from screen pixels
// into the game's projection, to the visible widgets (V3) and touchable scene objects (V2) under it, top-most first,
// until one accepts it.
using System.Collections.Generic;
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
        private readonly Game _game;

        public SceneTouchRouter(Game game, ITouchPanel touchPanel) : base(touchPanel)
        {
            _game = game;
            touchPanel.Down += touch => Send(touch.Location, new TouchEvent(touch));
            touchPanel.Move += (down, current) => Send(current.Location, new MoveEvent(down, current));
            touchPanel.Up += (down, current) => Send(current.Location, new UpEvent(current));
        }

        private void Send(Point screen, AbstractTouchEvent e)
        {
            var world = ToWorld(screen);
            var targets = new List<object>();
            foreach (var component in _game.Children)
            {
                if (component is AbstractNode node) Collect(node, targets);
                else if (component is SceneObject scene) Collect(scene, targets);
            }
            for (var i = targets.Count - 1; i >= 0 && !e.IsAccepted; i--)
            {
                if (targets[i] is WidgetNode widget && !widget.Disabled && widget.IsInPoint(world)) widget.SendEvent(e);
                else if (targets[i] is SceneObject scene && Contains(scene, world)) scene.SendEvent(e);
            }
        }

        private static void Collect(AbstractNode node, List<object> targets)
        {
            if (!node.Visible) return;
            if (node is WidgetNode) targets.Add(node);
            foreach (var child in node.Children) Collect(child, targets);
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

        /// <summary>Screen pixels of the game's view port (the whole display before the start) into the default projection.</summary>
        private Point ToWorld(Point screen)
        {
            var viewPort = _game.ViewPort;
            if (viewPort.Equals(ViewPort.Empty))
            {
                var mode = _game.Platform.GameView.CurrentDisplayMode;
                viewPort = new ViewPort(0, 0, mode.Width, mode.Height);
            }
            var projection = Game.DefaultProjection;
            return new Point(
                (int) (projection.X + (screen.X - viewPort.Left) * projection.Width / viewPort.Width),
                (int) (projection.Y + (screen.Y - viewPort.Top) * projection.Height / viewPort.Height));
        }
    }
}
