/*
 * Icon enumerator for respin mode: before the spun reels reach the base enumerator, it overwrites
 * every cell that holds one of the regular color icon ids with a single chosen id.
 */
using System.Linq;
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using ReelsEngine;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
    public class Slot199ReSpinIconEnumerator : DefaultIconEnumerator
    {
        /// <summary>
        /// Taken from the values of the respin color replacement mapping, so these are the ids that
        /// get replaced.
        /// </summary>
        private readonly int[] _regularIconsId;

        /// <summary>
        /// Zero until SetSwitchIconsParams is called, so call that before SetSpinedReels.
        /// </summary>
        private int _newIconsIds;

        public Slot199ReSpinIconEnumerator(int reelCount, int lineCount, Slot199ReSpinsConfig config)
            : base(reelCount, lineCount)
        {
            _regularIconsId = config.ReSpinModeColorIconsReplaceMapping.Values.ToArray();
        }

        public void SetSwitchIconsParams(int newIconsIds)
        {
            _newIconsIds = newIconsIds;
        }

        public override void SetSpinedReels(List<List<int>> spinedReels)
        {
            // Edits the caller's list in place, so the caller sees the replaced ids too.
            spinedReels
                .Find(_regularIconsId)
                .ForEach(i => spinedReels[i.Reel][i.Line] = _newIconsIds);
            base.SetSpinedReels(spinedReels);
        }
    }
}
