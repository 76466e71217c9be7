// Stand-in for the engine's Monosyne.Layouts.LayoutElement: how a layout element is sized in its group; its own
// (preferred) size is its least size unless MinimumFromPreffered is turned off.
namespace Monosyne.Layouts
{
    public class LayoutElement
    {
        public bool MinimumFromPreffered { get; set; } = true;
    }
}
