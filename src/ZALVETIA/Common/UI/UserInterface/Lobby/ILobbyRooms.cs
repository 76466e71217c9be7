/*
 * Lobby room layout contract. It has a content holder and a background holder for each of three
 * views (lobby, high limit, golden room), a float not-scrollable area, and one call to switch to
 * each view.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.Lobby
{
    public interface ILobbyRooms
    {
        ContainerNode LobbyContentHolder { get; }

        ContainerNode LobbyBackgroundHolder { get; }

        ContainerNode HighlimitRoomContentHolder { get; }

        ContainerNode HighlimitRoomBackgroundHolder { get; }

        ContainerNode GoldenRoomContentHolder { get; }

        ContainerNode GoldenRoomBackgroundHolder { get; }

        float NotScrollableArea { get; }

        void SetLobbyView();

        void SetHighlimitView();

        void SetGoldenRoomView();
    }
}
