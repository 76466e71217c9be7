using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot
{
    /// <summary>
    /// Finds icons on the visible reels of a spin response, which are kept reel by reel
    /// ([reel][line]); the found icons come reel by reel, top line first.
    /// </summary>
    public static class SpinResponseExtensions
    {
        public static List<IconIndex> FindIcons(this SpinResponse response, System.Func<int, bool> predicate)
        {
            var result = new List<IconIndex>();

            var reels = response.ViewReels;
            for (var reel = 0; reel < reels.Count; reel++)
            {
                for (var line = 0; line < reels[reel].Count; line++)
                {
                    var currentId = reels[reel][line];
                    if (predicate(currentId))
                    {
                        result.Add(new IconIndex(reel, line, currentId, true));
                    }
                }
            }

            return result;
        }

        public static List<IconIndex> FindIcons(this SpinResponse response, IList<int> icons)
        {
            return response.FindIcons(icons.Contains);
        }

        public static List<IconIndex> FindIcons(this SpinResponse response, int icon)
        {
            return response.FindIcons(x => x == icon);
        }
    }
}
