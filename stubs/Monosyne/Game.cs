// Stand-in for the engine's Monosyne.Game: the game object; it runs the frame loop, raising the frame pulse
// and updating its components once a frame; the touches of its platform go into its scene. Made on a platform, it sets its view port and projection on start.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Components;
using Monosyne.Graphics;
using Monosyne.Graphics.States;
using Monosyne.Platform;
using Monosyne.Threading;

namespace Monosyne
{
    public class Game : IFramePulse
    {
        private readonly List<GameComponent> _components = new List<GameComponent>();

        public event Action<float> FramePulsate;

        public Game() : this(null)
        {
        }

        /// <summary>A game on the platform; without one its drawing context is its own. Both show the default projection.</summary>
        public Game(IPlatform platform)
        {
            GameTime = GameTime.Zero;
            Platform = platform;
            var context = platform?.GraphicsDevice.ImmediateContext ?? new DeviceContext();
            RenderSupport.DefaultProjectionState = new ProjectionState(new ProjectionDescription { Planes = DefaultProjection });
            context.ProjectionState = RenderSupport.DefaultProjectionState;
            RenderContext = new RenderContext(context);
            if (platform != null) new Scene.SceneTouchRouter(this, platform.TouchPanel);
        }

        /// <summary>The game's design area: what the default projection shows.</summary>
        public static readonly RectangleF DefaultProjection = new RectangleF(0, 0, 1920, 1080);

        /// <summary>The plain size of a placeholder: a node or scene object that a blank scene makes when it is looked up.</summary>
        public static readonly Size PlaceholderSize = new Size(50, 50);

        private int _placeholders;

        // The widget placeholders made: a later widget placeholder is not placed over one whose root is not disposed.
        private readonly List<Scene.V3.Widgets.WidgetNode> _widgetPlaceholders = new List<Scene.V3.Widgets.WidgetNode>();

        /// <summary>The world place of the game's next placeholder, a step right and a step down from the one made before
        /// it (so that two made in turn, as a slot's first and last cell, span an area), wrapping over the design area
        /// but its last row and column: each of those places once, then from the first again. One made beside a sibling
        /// on the last row or column of those places, where the walk wraps, is a step right and down from the sibling,
        /// in the row or column left free. A widget's placeholder passes over the places of the walk where a widget
        /// placeholder of the game whose root is not disposed already is (while one is free), so that a tap at its
        /// centre reaches no other. A placeholder of no game is at the origin.</summary>
        internal static Vector2D NextPlaceholderPlace(Game game, Vector2D? sibling = null, Scene.V3.Widgets.WidgetNode widget = null)
        {
            if (game == null) return Vector2D.Zero;
            var columns = (int) (DefaultProjection.Width / PlaceholderSize.Width) - 1;
            var rows = (int) (DefaultProjection.Height / PlaceholderSize.Height) - 1;
            Vector2D place;
            if (sibling is { } at && at.X < columns * PlaceholderSize.Width && at.Y < rows * PlaceholderSize.Height &&
                (at.X == (columns - 1) * PlaceholderSize.Width || at.Y == (rows - 1) * PlaceholderSize.Height))
                place = at + new Vector2D(PlaceholderSize.Width, PlaceholderSize.Height);
            else
            {
                game._widgetPlaceholders.RemoveAll(w => w.Root.IsDisposed);
                var places = columns * rows;
                do
                {
                    var n = game._placeholders++ % (columns * rows);
                    place = new Vector2D(n % columns * PlaceholderSize.Width, n % rows * PlaceholderSize.Height);
                } while (widget != null && --places > 0 && game._widgetPlaceholders.Exists(w => w.IsInPoint(
                             new Point((int) place.X + PlaceholderSize.Width / 2, (int) place.Y + PlaceholderSize.Height / 2))));
            }
            if (widget != null) game._widgetPlaceholders.Add(widget);
            return place;
        }

        public IPlatform Platform { get; }

        public IGameView GameView => Platform?.GameView;

        public RenderSupport RenderSupport { get; } = new RenderSupport();

        public RenderContext RenderContext { get; }

        public DisposeCollector DisposeCollector { get; } = new DisposeCollector();

        /// <summary>The screen rectangle the game is drawn into, set on start.</summary>
        public ViewPort ViewPort { get; private set; }

        public bool IsTerminated { get; private set; }

        /// <summary>Starts the game: fits the view port to the platform's screen, then initializes the game.</summary>
        public void Run()
        {
            if (Platform != null)
            {
                var mode = Platform.GameView.CurrentDisplayMode;
                ViewPort = GetViewPort(new Size(mode.Width, mode.Height), DefaultProjection, GetAspectMode());
                Platform.GraphicsDevice.ImmediateContext.RasterizerContext =
                    new RasterizerContext(new RasterizerState(new RasterizerDescription()), ViewPort);
            }
            Initialize();
        }

        /// <summary>Ends the game once: removes its components, then lets the subclass finish.</summary>
        public void Terminate()
        {
            if (IsTerminated) return;
            IsTerminated = true;
            foreach (var component in _components.ToArray()) Remove(component);
            OnTerminate();
        }

        protected virtual void Initialize()
        {
        }

        protected virtual void OnTerminate()
        {
        }

        protected virtual AspectMode GetAspectMode() => AspectMode.Original;

        /// <summary>The part of the screen the game may use.</summary>
        protected virtual Size GetAvailableScreenSize(Size screenSize) => screenSize;

        protected virtual ViewPort GetViewPort(Size screenSize, RectangleF projection, AspectMode aspectMode)
        {
            var available = GetAvailableScreenSize(screenSize);
            return ViewPort.CreateViewPort(0, 0, available.Width, available.Height, ref projection, aspectMode);
        }

        private TaskCompletionSource<bool> _nextFrame = new TaskCompletionSource<bool>();

        public IFramePulse FramePulse => this;

        /// <summary>Completes when the next frame has run.</summary>
        public Task NextFrameActionPass => _nextFrame.Task;

        public GameTime GameTime { get; private set; }

        /// <summary>How fast game time runs against real time: each frame's elapsed time is multiplied by it.</summary>
        public float TimeScale { get; set; } = 1f;

        public TimeSpan TotalTime => GameTime.TotalTime;

        public event Action<GameComponent> ComponentAdded;

        public event Action<GameComponent, ComponentRemoveMode> ComponentRemoved;

        /// <summary>The components the frame loop updates: the scenes shown.</summary>
        public IReadOnlyList<GameComponent> Children => _components;

        /// <summary>Whether a component shown is covered by an opaque one above it, which takes its input; a plain game
        /// covers none.</summary>
        public virtual bool IsCovered(GameComponent component) => false;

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

        /// <summary>Runs one frame: runs the work queued to the game thread, advances the time, updates the
        /// components and raises the frame pulse.</summary>
        public void Tick(TimeSpan elapsed)
        {
            (Platform?.GameThreadEnvironment.SynchronizationContext as FrameLoopSynchronizationContext)?.RunQueued();
            elapsed = TimeSpan.FromTicks((long) (elapsed.Ticks * TimeScale));
            GameTime = new GameTime(GameTime.TotalTime + elapsed, elapsed);
            foreach (var component in _components.ToArray())
            {
                if (component.Active) component.Update(GameTime);
            }
            FramePulsate?.Invoke((float) elapsed.TotalMilliseconds);
            var frame = _nextFrame;
            _nextFrame = new TaskCompletionSource<bool>();
            frame.SetResult(true);
        }
    }
}
