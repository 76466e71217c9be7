// Stand-in for the engine's size of a layout element along one axis (Monosyne.Layouts): the least it needs.
namespace Monosyne.Layouts
{
    public struct LayoutSizeInfo
    {
        public int MinimumSize;
    }
}
