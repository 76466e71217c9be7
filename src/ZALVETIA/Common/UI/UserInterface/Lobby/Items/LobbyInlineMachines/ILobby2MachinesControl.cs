/*
 * Control contract with two settable FeatureLobbyButtonWithImageItem slots, Icon1 and Icon2, that
 * callers both assign and read.
 */
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using ZALVETIA.Common.UserInterface.Lobby.Items.GeneralBigButtonItem;

namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.LobbyInlineMachines
{
    public interface ILobby2MachinesControl
    {
        FeatureLobbyButtonWithImageItem Icon1 { get; set; }

        FeatureLobbyButtonWithImageItem Icon2 { get; set; }
    }
}
