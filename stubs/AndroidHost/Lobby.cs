// Stands in for the user's eye on the device: tells whether the app's lobby screen is on screen, that is a node of
// the engine's scene tree that is the lobby screen (ILobbyScreen), active and visible with all its parents.
using System.Linq;
using Monosyne.Platform.Android;
using Monosyne.Scene.V3;

namespace AndroidHost
{
    public static class Lobby
    {
        public const string ScreenInterface = "ZALVETIA.Common.UI.UserInterface.Lobby.ILobbyScreen";

        public static bool IsShown(AndroidActivity activity)
        {
            return activity.Game != null && activity.Game.Children.OfType<AbstractNode>().Any(Shows);
        }

        private static bool Shows(AbstractNode node)
        {
            return node.Active && node.Visible
                   && (node.GetType().GetInterface(ScreenInterface) != null || node.Children.Any(Shows));
        }
    }
}
