// Stand-in for the engine's display cutout: the screen edges a notch or camera hole covers, in pixels.
namespace Monosyne.Platform
{
    public struct DisplayCutout
    {
        public int SafeInsetLeft { get; set; }

        public int SafeInsetRight { get; set; }

        public int SafeInsetTop { get; set; }

        public int SafeInsetBottom { get; set; }
    }
}
