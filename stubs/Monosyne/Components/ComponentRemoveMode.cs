// Stand-in for the engine's Monosyne.Components.ComponentRemoveMode: how a child left its parent.
namespace Monosyne.Components
{
    public enum ComponentRemoveMode
    {
        Remove,
        Dispose
    }
}
