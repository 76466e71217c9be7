/*
 * For multiplier free-spin modes, returns a copy of the default reels in which one column, chosen
 * by the current free-spin count, is overwritten with multiplier wild icons. Other modes get the
 * default reels unchanged.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot141.Reels;
using TelmeRia.Slot.Slot.Slot141;
using Monosyne.Ext;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot148.Reels
{
    public class Slot148ReelsSubstituteHelper : IReelsSubstituteHelper
    {
        private const int IconsInRow = 10;

        public List<List<int>> GetFreeSpinsReels(int freeSpinModeId, int currentFreeSpins, List<List<int>> defaultReels)
        {
            if (!Slot148Helper.IsMultipliersFreeSpins(freeSpinModeId))
            {
                return defaultReels;
            }
            
            return GetFormattedReels(currentFreeSpins, defaultReels);
        }

        private List<List<int>> GetFormattedReels(int currentFreeSpins, List<List<int>> defaultReels)
        {
            // The column is currentFreeSpins minus one, so a count of 1 selects column 0; a count
            // of zero, or one past the row width, changes nothing.
            var reel = currentFreeSpins - 1;

            var reels = Slot141Helper.CopyReels(defaultReels);

            reels.ForEach((row, rowIndex) =>
            {
                SetIcon(row, rowIndex, reel);
            });

            return reels;
        }

        private void SetIcon(List<int> row, int rowIndex, int reel)
        {
            if (reel >= row.Count || reel < 0)
            {
                return;
            }

            // The icon id changes every ten rows: rows 0 to 9 take the first id, rows 10 to 19 the
            // second, wrapping around by the list length.
            row[reel] = Slot148Constants.MultipliersWildIconIds[rowIndex / IconsInRow % Slot148Constants.MultipliersWildIconIds.Count];
        }

    }
}
