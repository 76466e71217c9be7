/*
 * Keeps a list of sticky icon indexes that callers add one at a time and can clear.
 * GetStickedIcons returns the live list itself, so later adds and clears show through it.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Interfaces;

namespace TelmeRia.Slot.Slot.Slot170.Helpers
{
    internal class Slot170StickyIconHelper : IStickyIconHelper
    {
        public readonly ICollection<int> _stickedWildIndexes = new List<int>();

        public ICollection<int> GetStickedIcons()
        {
            return _stickedWildIndexes;
        }

        public void SetStickyIcon(int index)
        {
            // Duplicates are not checked, so the same index can be stored twice.
            _stickedWildIndexes.Add(index);
        }

        public void ResetStickedIcons()
        {
            _stickedWildIndexes.Clear();
        }
    }
}
