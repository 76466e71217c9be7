using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UserInterface.Popups
{
    /// <summary>
    /// The popup shown when the connection to the game server is lost: it closes with the user's
    /// choice to reconnect or to leave.
    /// </summary>
    public interface IReconnectPopup : IPopupV3<ReconnectPopupResult>
    {
    }
}
