using Monosyne;

namespace Slots.Common
{
    /// <summary>
    /// The game object of the slot application.
    /// </summary>
    public class SlotsGame : Game
    {
    }
}
