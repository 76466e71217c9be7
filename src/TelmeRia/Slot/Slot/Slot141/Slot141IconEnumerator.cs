/*
 * Icon enumerator that replaces each icon found in ServerFakeIcons with a random low icon before
 * passing strips to the default enumerator, for both initial reels and win tapes.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.SlotCommon.Slot134;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot141;

public class Slot141IconEnumerator : DefaultIconEnumerator
{
    public Slot141IconEnumerator(int reelCount, int lineCount)
        : base(reelCount, lineCount)
    {
    }

    public override void SetInitialReels(List<List<int>> initialReels)
    {
        // Initial reels are edited in place, so the caller's lists change as well.
        foreach (var reel in initialReels)
        {
            ReplaceIcons(reel);
        }

        base.SetInitialReels(initialReels);
    }

    public override void SetWinTapes(int reel, IEnumerable<int> tapes)
    {
        // Copied to an array so the replacement can write into it and the same edited values reach
        // the base class.
        var tapesArray = tapes.ToArray();
        ReplaceIcons(tapesArray);
        base.SetWinTapes(reel, tapesArray);
    }

    private void ReplaceIcons(IList<int> icons)
    {
        for (var i = 0; i < icons.Count; i++)
        {
            if (Slot141Constants.ServerFakeIcons.Contains(icons[i]))
            {
                icons[i] = RandomIconHelper.GetRandomIconByAmount(minIcon: 7, iconsAmount: 6); // 7..12, Not 13
            }
        }
    }
}
