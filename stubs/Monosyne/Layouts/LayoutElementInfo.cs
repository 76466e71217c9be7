// Stand-in for the engine's Monosyne.Layouts.LayoutElementInfo: what a layout element needs, across and down.
namespace Monosyne.Layouts
{
    public struct LayoutElementInfo
    {
        public LayoutSizeInfo Width;

        public LayoutSizeInfo Height;
    }
}
