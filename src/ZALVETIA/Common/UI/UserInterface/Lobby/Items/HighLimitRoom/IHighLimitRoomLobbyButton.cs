/*
 * Feature lobby button for the high limit room that also accepts its icon control through
 * InitializeIconControl.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.HighLimitRoom
{
    public interface IHighLimitRoomLobbyButton : IFeatureLobbyButton
    {
        void InitializeIconControl(LobbyHighLimitRoomIconUiControl iconControl);
    }
}
