/*
 * Builds one parallel win animation for the sticky chips of a spin result. Positions come from the
 * current response's sticky indexes, or from the keys of the caller's sticked icons when the
 * response has none. They are sorted, and each is looked up on the view reels to get its jackpot
 * index and flagged as updated when the info provider lists it. The sticky control turns each into
 * a chip action, and the win sound is added alongside.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Actions.Interval;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot280.Slots.VegasFireworks.StickyIcons
{
    internal class Slot280VFChipsActionProvider
    {
        private readonly ISlot280VFStickyControl _stickyControl;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot280VFChipsInfoProvider _chipsInfoProvider;

        public Slot280VFChipsActionProvider(ISlot280VFStickyControl stickyControl, IResponseProvider<SpinResponse> responseProvider, Slot280VFChipsInfoProvider chipsInfoProvider)
        {
            _stickyControl = stickyControl;
            _responseProvider = responseProvider;
            _chipsInfoProvider = chipsInfoProvider;
        }

        public AbstractIntervalAction GetWinAction(IDictionary<int, double> stickedIcons, List<List<int>> viewReels)
        {
            List<int> stickyIndexes = _responseProvider.Current.StickyIndexes;
            if (stickyIndexes.IsNullOrEmpty())
            {
                stickyIndexes = stickedIcons.Select(x => x.Key).ToList();
            }

            IList<int> updatedChips = _chipsInfoProvider.GetUpdatedChips();
            List<AbstractIntervalAction> winActions = new List<AbstractIntervalAction>();
            // Ascending order, so chip actions are added to the group by board position.
            stickyIndexes.Sort();
            foreach (int position in stickyIndexes)
            {
                bool updated = updatedChips.Contains(position);
                IconIndex icon = viewReels.GetIndex(position);
                // IndexOf semantics: a drawable that is not in the jackpot list yields -1.
                int id = _chipsInfoProvider.GetJackpotId(icon.DrawableIndex);
                winActions.Add(_stickyControl.GetWinAction(position, id, updated));
            }

            winActions.Add(_stickyControl.GetWinSound());

            // Every action, the sound included, starts together, so the group lasts as long as its
            // longest member.
            return new ParallelInterval(winActions);
        }
    }
}
