/*
 * Per-bet record with read-only properties, pairing a progress count with the reel positions of
 * that bet's sticky icons; bet matching comes from the BetItemModel base.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.Models;

namespace TelmeRia.Slot.Slot.Slot261.SpinProgress
{
    public class Slot261SpinProgressItemModel : BetItemModel
    {
        public int ProgressValue { get; }
        public IList<IconIndex> StickyIndexes { get; }
        
        public Slot261SpinProgressItemModel(double betValue, int progressValue, IList<IconIndex> stickyIndexes) : base(betValue)
        {
            ProgressValue = progressValue;
            StickyIndexes = stickyIndexes;
        }
    }
}
