/*
 * Names the background variants of the lobby collectibles button.
 */
namespace ZALVETIA.Common.UserInterface.Lobby.Items
{
    public enum LobbyCollectiblesButtonBackground
    {
        Main,
        Countdown,
        Video,
        Extension,
    }
}
