// Stand-in for the engine's Monosyne.Platform.IGameView: the view the game is shown in.
namespace Monosyne.Platform
{
    public interface IGameView
    {
        bool Fullscreen { get; set; }

        DisplayMode CurrentDisplayMode { get; }
    }
}
