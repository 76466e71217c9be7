// Stand-in for the engine's Monosyne.Components.InvertionSwitchBehaviour: a component behaviour. The game only names
// the type, so it has no members here.
namespace Monosyne.Components
{
    public class InvertionSwitchBehaviour
    {
    }
}
