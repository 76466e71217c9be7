// Stand-in for the engine's scene input: hands each touch of the platform's touch panel, turned from screen pixels
// into the game's projection, to the visible widgets under it, top-most first, until one accepts it.
using System.Collections.Generic;
using Monosyne.Events;
using Monosyne.Graphics;
using Monosyne.Input;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace Monosyne.Scene
{
    public class SceneTouchRouter
    {
        private readonly Game _game;

        public SceneTouchRouter(Game game, ITouchPanel touchPanel)
        {
            _game = game;
            touchPanel.Down += touch => Send(touch.Location, new TouchEvent(touch));
            touchPanel.Move += (down, current) => Send(current.Location, new MoveEvent(down, current));
            touchPanel.Up += (down, current) => Send(current.Location, new UpEvent(current));
        }

        private void Send(Point screen, AbstractTouchEvent e)
        {
            var world = ToWorld(screen);
            var widgets = new List<WidgetNode>();
            foreach (var component in _game.Children)
            {
                if (component is AbstractNode node) Collect(node, widgets);
            }
            for (var i = widgets.Count - 1; i >= 0 && !e.IsAccepted; i--)
            {
                if (!widgets[i].Disabled && widgets[i].IsInPoint(world)) widgets[i].SendEvent(e);
            }
        }

        private static void Collect(AbstractNode node, List<WidgetNode> widgets)
        {
            if (!node.Visible) return;
            if (node is WidgetNode widget) widgets.Add(widget);
            foreach (var child in node.Children) Collect(child, widgets);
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
