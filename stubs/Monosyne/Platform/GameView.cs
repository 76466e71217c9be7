// Stand-in for the engine's game view: a screen of a set size; nothing is shown.
namespace Monosyne.Platform
{
    public class GameView : IGameView
    {
        public GameView(DisplayMode displayMode)
        {
            CurrentDisplayMode = displayMode;
        }

        public bool Fullscreen { get; set; }

        public DisplayMode CurrentDisplayMode { get; set; }
    }
}
