using System.Collections.Generic;
using Monosyne;
using Monosyne.Components;

namespace TelmeRia.Slot.MoveToMonosyneOrHelpers
{
    /// <summary>
    /// Updates the components added to it on every frame of the game, for components that are drawn
    /// under a holder that does not update them. It only updates: adding a component here neither
    /// shows it nor takes it from its parent.
    /// </summary>
    public class TickableObject
    {
        private readonly Game _game;
        private readonly List<GameComponent> _children = new List<GameComponent>();

        public TickableObject(Game game)
        {
            _game = game;
            _game.FramePulse.FramePulsate += OnFrame;
        }

        public void AddChild(GameComponent child)
        {
            _children.Add(child);
        }

        public void RemoveChild(GameComponent child)
        {
            _children.Remove(child);
        }

        private void OnFrame(float elapsedMilliseconds)
        {
            foreach (var child in _children.ToArray())
            {
                if (child.Active && !child.IsDisposed)
                    child.Update(_game.GameTime);
            }
        }
    }
}
