/*
 * Decides reel by reel whether a landing animation is justified, namely whether the tracked icons
 * seen so far could still reach the minimum count for a win. The constructor precomputes how many
 * icons the later reels can add at most; ProcessViewReels walks the reels from left to right with
 * a running total and stores a flag per reel, which IsLandingAllowed returns. The view reels must
 * have no more reels than the per-reel counts.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Components.LandingAnimator
{
  public class LandingCalculator
  {
    /// <summary>
    /// Entry i holds the most icons that reels after i can still add, so the last entry is always
    /// 0.
    /// </summary>
    protected readonly IList<int> _maxIconsOnReelsSum;
    protected readonly bool[] _landingConditions;
    protected readonly IList<int> _iconIds;
    protected readonly int _minimumIconsToWin;

    public LandingCalculator(IList<int> iconsCountPerReel, IList<int> iconIds, int minimumIconsToWin)
    {
      _iconIds = iconIds;
      _minimumIconsToWin = minimumIconsToWin;
      _landingConditions = new bool[iconsCountPerReel.Count];
      _maxIconsOnReelsSum = GetMaxIconsOnReelsSum(iconsCountPerReel);
    }

    protected IList<int> GetMaxIconsOnReelsSum(IList<int> iconsCountPerReel)
    {
      var res = new int[iconsCountPerReel.Count];
      for (int i = iconsCountPerReel.Count - 1, j = 0; i > 0; i--)
      {
        // Sums counts from the right: counts {1,1,1,1,1} give {4,3,2,1,0}.
        j += iconsCountPerReel[i];
        res[i - 1] = j;
      }

      return res;
    }

    public virtual void ProcessViewReels(List<List<int>> viewReels)
    {
      for (int reelIndex = 0, currentStackedIcons = 0; reelIndex < viewReels.Count; reelIndex++)
      {
        _landingConditions[reelIndex] = false;
        bool reelHaveIcons = false;
        for (int lineIndex = 0; lineIndex < viewReels[reelIndex].Count; lineIndex++)
        {
          if (IsIconOnReel(viewReels, reelIndex, lineIndex))
          {
            // The total runs across reels and is never reset, so it counts all icons up to and
            // including this reel.
            currentStackedIcons++;
            reelHaveIcons = true;
          }
        }

        if (currentStackedIcons >= _minimumIconsToWin)
        {
          // Once the minimum is reached, every later reel with a tracked icon may land.
          _landingConditions[reelIndex] = reelHaveIcons;
        }
        else
        {
          var needToWin = _minimumIconsToWin - currentStackedIcons;
          var maxToCurrentReel = _maxIconsOnReelsSum[reelIndex];
          // Example with minimum 3 and one icon per reel: icons on reels 0 and 3 give reel 0 true
          // (need 2, 4 left) and reel 3 true (need 1, 1 left); reels without icons stay false.
          if (needToWin <= maxToCurrentReel && reelHaveIcons)
            _landingConditions[reelIndex] = true;
        }
      }
    }

    protected virtual bool IsIconOnReel(List<List<int>> viewReels, int reelIndex, int lineIndex) =>
        _iconIds.Contains(viewReels[reelIndex][lineIndex]);

    public bool IsLandingAllowed(int reelIndex)
    {
      // Out-of-range reels are never allowed.
      if (reelIndex < 0 || reelIndex >= _landingConditions.Length)
        return false;
      
      return _landingConditions[reelIndex];
    }
  }
}
