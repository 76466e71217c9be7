/*
 * Decides whether the respin reel engine should be active for a spin, using the respin counts of
 * the current and previous responses and how many cells are sticky. IsActive combines the
 * last-respin, scatter and full-grid checks. GetStickyCount is the single hook that subclasses
 * override to change what counts as sticky.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;

namespace TelmeRia.Slot.Slot.Slot178.ReSpin
{
    public class Slot178ReSpinsActivityEngineDetector : IActivityReSpinDetector
    {
        private readonly int _totalCellsCount;
        
        public Slot178ReSpinsActivityEngineDetector(int totalCellsCount)
        {
            _totalCellsCount = totalCellsCount;
        }
        
        public bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            return current.ReSpinCount > 0
                   || IsLastReSpinOrScatter(current, previous)
                   || IsFullSlot(current);
        }

        bool IsLastReSpinOrScatter(SpinResponse current, SpinResponse previous)
        {
            // && binds tighter than ||, so a scatter only counts when no respins remain and at
            // least one cell is sticky.
            return IsLastReSpin(current, previous)
                   || current.ReSpinCount == 0
                   && current.IsScatter
                   && GetStickyCount(current) > 0;
        }

        public bool IsLastReSpin(SpinResponse current, SpinResponse previous)
        {
            // A null previous never counts as the last respin, and a scatter response is left to
            // the scatter branch.
            return previous != null
                   && previous.ReSpinCount > 0
                   && current.ReSpinCount == 0
                   && !current.IsScatter;
        }

        public bool IsFirstReSpin(SpinResponse current, SpinResponse previous)
        {
            // A null previous counts as having no respins.
            return (previous == null || previous.ReSpinCount == 0)
                   && current.ReSpinCount > 0;
        }
        
        public bool IsFullSlot(SpinResponse current) => GetStickyCount(current) == _totalCellsCount;
        
        protected virtual int GetStickyCount(SpinResponse current)
        {
            return current.StickyIndexes.Count;
        }
    }
}
