// Stand-in for what the user sees on the device: tells whether the app's lobby is on screen.
using Monosyne.Platform.Android;

namespace AndroidHost
{
    public static class Lobby
    {
        public static bool IsShown(AndroidActivity activity)
        {
            return false;
        }
    }
}
