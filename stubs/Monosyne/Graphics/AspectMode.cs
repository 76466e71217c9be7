// Stand-in for the engine's Monosyne.Graphics.AspectMode: how the game's projection is fitted to the screen.
namespace Monosyne.Graphics
{
    public enum AspectMode
    {
        /// <summary>The projection keeps its own aspect: the view port is letterboxed to it.</summary>
        Original,
        /// <summary>The projection is stretched over the whole view port.</summary>
        Stretch
    }
}
