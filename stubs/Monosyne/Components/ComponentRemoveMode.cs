// Stand-in for the engine's Monosyne.Components.ComponentRemoveMode: how a child leaves its parent. ByReparent
// only takes it out; Dispose also disposes it.
namespace Monosyne.Components
{
    public enum ComponentRemoveMode
    {
        ByReparent,
        Dispose
    }
}
