// Stand-in for the engine's Monosyne.Utils.MessageBus: the program only names it in a using alias and calls none
// of its members, so the stand-in is the bare type.
namespace Monosyne.Utils
{
    public class MessageBus
    {
    }
}
