// Stand-in for the engine's Monosyne.Game: the game object; it runs the frame loop, raising the frame pulse
// and updating its components once a frame.
using System;
using System.Collections.Generic;
using Monosyne.Components;

namespace Monosyne
{
    public class Game : IFramePulse
    {
        private readonly List<GameComponent> _components = new List<GameComponent>();

        public event Action<float> FramePulsate;

        public Game()
        {
            GameTime = GameTime.Zero;
        }

        public IFramePulse FramePulse => this;

        public GameTime GameTime { get; private set; }

        /// <summary>How fast game time runs against real time: each frame's elapsed time is multiplied by it.</summary>
        public float TimeScale { get; set; } = 1f;

        public TimeSpan TotalTime => GameTime.TotalTime;

        public event Action<GameComponent> ComponentAdded;

        public event Action<GameComponent, ComponentRemoveMode> ComponentRemoved;

        /// <summary>The components the frame loop updates: the scenes shown.</summary>
        public IReadOnlyList<GameComponent> Children => _components;

        public void Add(GameComponent component)
        {
            _components.Add(component);
            ComponentAdded?.Invoke(component);
        }

        public bool Remove(GameComponent component)
        {
            if (!_components.Remove(component)) return false;
            ComponentRemoved?.Invoke(component, ComponentRemoveMode.ByReparent);
            return true;
        }

        /// <summary>Runs one frame: advances the time, updates the components and raises the frame pulse.</summary>
        public void Tick(TimeSpan elapsed)
        {
            elapsed = TimeSpan.FromTicks((long) (elapsed.Ticks * TimeScale));
            GameTime = new GameTime(GameTime.TotalTime + elapsed, elapsed);
            foreach (var component in _components.ToArray())
            {
                if (component.Active) component.Update(GameTime);
            }
            FramePulsate?.Invoke((float) elapsed.TotalMilliseconds);
        }
    }
}
