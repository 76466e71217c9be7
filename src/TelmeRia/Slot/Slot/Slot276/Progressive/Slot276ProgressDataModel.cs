/*
 * Gives per-bet views of the progress items taken from one spin response. The items are grouped by
 * bet id, and each one carries a progressId and a value.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot276.Progressive
{
    public class Slot276ProgressDataModel
    {
        private readonly IList<ProgressItem> _currentProgressItems;

        public Slot276ProgressDataModel(
            IList<ProgressItem> currentProgressItems)
        {
            _currentProgressItems = currentProgressItems;
        }

        public ProgressItem GetCurrentProgressItemByBetById(int betId, int progressId)
        {
            // Returns null when no item matches both the bet id and the progress id.
            return _currentProgressItems.FirstOrDefault(item => item.id == betId && item.progressId == progressId);
        }

        public IList<ProgressItem> GetProgressByBetId(int betId)
        {
            var progress = _currentProgressItems.Where(item => item.id == betId).ToList();
            // After ToList the list is never null, so only an empty result triggers the fallback.
            // For example, betId 7 with no entries yields five items, progressId 0 to 4, each with
            // value 1.
            return progress.IsNullOrEmpty() ? GetDefaultProgress() : progress;
        }

        private static IList<ProgressItem> GetDefaultProgress()
        {
            return new List<ProgressItem>
            {
                new ProgressItem {value = 1, progressId = 0},
                new ProgressItem {value = 1, progressId = 1},
                new ProgressItem {value = 1, progressId = 2},
                new ProgressItem {value = 1, progressId = 3},
                new ProgressItem {value = 1, progressId = 4}
            };
        }
    }
}
