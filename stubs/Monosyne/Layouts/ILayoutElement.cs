// Stand-in for the engine's Monosyne.Layouts.ILayoutElement: a node that a layout group places.
namespace Monosyne.Layouts
{
    public interface ILayoutElement
    {
    }
}
