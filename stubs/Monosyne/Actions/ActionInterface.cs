// Stand-in for the engine's Monosyne.Actions.ActionInterface: the program imports it with using static and calls
// none of its members, so the stand-in is the bare type.
namespace Monosyne.Actions
{
    public static class ActionInterface
    {
    }
}
