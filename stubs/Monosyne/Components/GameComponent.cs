// Stand-in for the engine's Monosyne.Components.GameComponent: the base of everything that lives in the game
// (scene nodes, scene objects); it knows its game, its id and whether it is active and visible, and its properties
// can be read and written by name.
using System;
using Monosyne.Graphics;

namespace Monosyne.Components
{
    public class GameComponent : IDisposable, IReflectComponent
    {
        private bool _active = true;

        public GameComponent(Game game)
        {
            Game = game;
        }

        public event Action<GameComponent> ActiveChanged;

        public Game Game { get; }

        /// <summary>The game's frame pulse, which the component's actions run on.</summary>
        public IFramePulse FramePulse => Game?.FramePulse;

        public RenderSupport RenderSupport => Game?.RenderSupport;

        public string Id { get; set; }

        public virtual bool Visible { get; set; } = true;

        public virtual bool Hidden
        {
            get { return !Visible; }
            set { Visible = !value; }
        }

        public bool Active
        {
            get { return _active; }
            set
            {
                if (_active == value) return;
                _active = value;
                ActiveChanged?.Invoke(this);
            }
        }

        public bool IsDisposed { get; private set; }

        public int DrawOrder { get; set; }

        public bool IsInitialized { get; private set; }

        public virtual void Initialize()
        {
            IsInitialized = true;
            OnInitialize();
        }

        public virtual void Deinitialize()
        {
            IsInitialized = false;
            OnDeinitialize();
        }

        protected virtual void OnInitialize()
        {
        }

        protected virtual void OnDeinitialize()
        {
        }

        public virtual void Update(GameTime gameTime)
        {
        }

        /// <summary>Draws the component; the stand-in draws nothing.</summary>
        public virtual void Draw(RenderContext renderContext)
        {
        }

        public virtual void Dispose()
        {
            IsDisposed = true;
        }

        /// <summary>The component's public properties by name.</summary>
        public PropertyMap GetPropertyMap() => PropertyMap.Of(GetType());

        /// <summary>The component's size; a plain component has none, a node has its bounding rectangle's.</summary>
        public virtual Size GetSize() => Size.Empty;

        public override string ToString() => $"{GetType().Name} '{Id}'";
    }
}
