/*
 * Declares jackpot icon checks over a grid of view reels. The base helper gives the jackpot count,
 * the progressive state start id, and tests for a reel, the last reel and a single icon. One
 * variant adds a single jackpot icon id, the other a list of them.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper
{
    public interface IBaseJackpotHelper
    {
        int JackpotsCount { get; }

        int JackpotProgressiveStateStartId { get; }

        bool IsJackpotActive(int freeSpinsModeId);

        bool IsJackpotIconOnReel(List<List<int>> viewReels, int reelIndex);

        bool IsJackpotIconOnLastReel(List<List<int>> viewReels);

        bool IsJackpotIcon(int icon);
    }
    
    public interface IJackpotHelper : IBaseJackpotHelper
    {
        int JackpotIconId { get; }
	}

    public interface IMultiIconsJackpotHelper : IBaseJackpotHelper
    {
        IList<int> JackpotIconIds { get; }
    }
}
