/*
 * Builds icon nodes in one of three ways: with defaults, for a given size, or for an icon id.
 */
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot199.Controllers
{
    public interface IIconBuilder
    {
        AbstractNode BuildIconGameComponent(Size iconSize);
        AbstractNode BuildIconGameComponent();
        AbstractNode BuildIconGameComponentById(int iconId);
    }
}
