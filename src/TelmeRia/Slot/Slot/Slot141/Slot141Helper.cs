/*
 * Shared helpers: one tests whether a minigame id equals the auto-spin scatter index, the other
 * deep-copies reel strips so each inner list can be edited without touching the source.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot141.Engine;

namespace TelmeRia.Slot.Slot.Slot141;

public static class Slot141Helper
{
    public static bool IsWalkingWildMinigame(int miniGameId)
    {
        return miniGameId == Slot141Constants.AutoSpinScatterIndex;
    }

    public static List<List<int>> CopyReels(List<List<int>> reels)
    {
        var result = new List<List<int>>(reels.Count);

        reels.ForEach(item => result.Add(new List<int>(item)));

        return result;
    }
}
