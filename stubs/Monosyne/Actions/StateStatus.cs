// Stand-in for the engine's Monosyne.Actions.StateStatus: where a state is in its life.
namespace Monosyne.Actions
{
    public enum StateStatus
    {
        None,
        Entering,
        Entered
    }
}
