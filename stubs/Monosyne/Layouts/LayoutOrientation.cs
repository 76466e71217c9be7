// Stand-in for the engine's direction of a linear layout (Monosyne.Layouts): a column or a row.
namespace Monosyne.Layouts
{
    public enum LayoutOrientation
    {
        Vertical,
        Horizontal
    }
}
