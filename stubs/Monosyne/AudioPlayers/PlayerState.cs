// Stand-in for the engine's Monosyne.AudioPlayers.PlayerState: what a player is doing.
namespace Monosyne.AudioPlayers
{
    public enum PlayerState
    {
        STOPPED,
        PLAYING,
        PAUSED
    }
}
