// Stand-in for the engine's Monosyne.MVC.IScrollItem: a control shown as one item of a scrolled table or list.
namespace Monosyne.MVC
{
    public interface IScrollItem
    {
    }
}
