// Stand-in for the engine's Monosyne.Platform.DisplayMode: the game view's size and cutout.
namespace Monosyne.Platform
{
    public struct DisplayMode
    {
        public DisplayMode(int width, int height, DisplayCutout cutout)
        {
            Width = width;
            Height = height;
            Cutout = cutout;
        }

        public int Width { get; }

        public int Height { get; }

        public DisplayCutout Cutout { get; }
    }
}
