// Stand-in for the engine's Monosyne.Components.IReflectComponent: a component whose properties can be read and
// written by name.
namespace Monosyne.Components
{
    public interface IReflectComponent
    {
        PropertyMap GetPropertyMap();
    }
}
