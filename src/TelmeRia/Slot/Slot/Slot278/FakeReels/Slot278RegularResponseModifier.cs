/*
 * Rewrites a spin response before it is shown: it clears the bonus flag and fills every empty cell
 * of the view reels with a random regular icon from the config. The previous response is not read.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Slot.Slot.Slot278.Configuration;
using Monosyne;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot278.FakeReels
{
    public class Slot278RegularResponseModifier : IResponseModifier<SpinResponse>
    {
        private readonly ISlot278Config _config;

        public Slot278RegularResponseModifier(ISlot278Config config)
        {
            _config = config;
        }

        public void Modify(SpinResponse current, SpinResponse previous)
        {
            current.IsBonus = false;

            current.ViewReels.For((List<List<int>> reels, int reel, int line) =>
            {
                // Only cells holding 0 are replaced, and cells that already hold an icon id keep
                // it. Each replaced cell draws on its own, so the same icon can appear in several
                // filled cells.
                if (reels[reel][line] == 0)
                {
                    reels[reel][line] = RandomUtils.RandomElement(_config.RegularIconIds);
                }
            });
        }
    }
}
