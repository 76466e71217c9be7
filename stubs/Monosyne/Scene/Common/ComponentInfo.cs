// Stand-in for the engine's Monosyne.Scene.Common.ComponentInfo: the description of a scene component. The game only
// names the type, so it has no members here.
namespace Monosyne.Scene.Common
{
    public class ComponentInfo
    {
    }
}
