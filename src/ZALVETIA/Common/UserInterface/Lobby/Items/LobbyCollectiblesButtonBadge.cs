/*
 * Names the badge variants of the lobby collectibles button, including None.
 */
namespace ZALVETIA.Common.UserInterface.Lobby.Items
{
    public enum LobbyCollectiblesButtonBadge
    {
        None,
        Loading,
        Maintenance,
        Ready,
        New,
        Locked,
        Awme
    }
}
