// Stand-in for the engine's sound players: the one player kind of the stand-in, which makes no sound.
namespace Monosyne.AudioPlayers
{
    public sealed class SilentPlayer : AbstractPlayer
    {
    }
}
