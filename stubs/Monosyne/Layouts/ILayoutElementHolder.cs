// Stand-in for the engine's Monosyne.Layouts.ILayoutElementHolder: something that holds a layout element (its
// root node), so that a layout group can take it as a child.
namespace Monosyne.Layouts
{
    public interface ILayoutElementHolder
    {
        ILayoutElement LayoutElementInterface { get; }
    }
}
