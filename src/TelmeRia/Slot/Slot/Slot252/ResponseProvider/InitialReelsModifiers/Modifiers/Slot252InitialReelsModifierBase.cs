/*
 * Base for reel view modifiers that apply only when the condition given to the constructor accepts
 * the response. Subclasses override Modify to rewrite the reel grid in place, using the two
 * helpers here.
 */
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.IconEnumerator;
using Monosyne;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot252.ResponseProvider.InitialReelsModifiers.Modifiers
{
    public abstract class Slot252InitialReelsModifierBase : IViewReelsModifier
    {
        private readonly ICondition<SpinResponse> _canRunCondition;

        public abstract void Modify(List<List<int>> reels);

        public bool IsAccepted(SpinResponse response)
        {
            return _canRunCondition.IsSatisfied(response);
        }

        public Slot252InitialReelsModifierBase(ICondition<SpinResponse> canRunCondition)
        {
            _canRunCondition = canRunCondition;
        }

        /// <summary>
        /// Every cell gets its own random pick, so a one-element list turns the whole grid into
        /// that icon.
        /// </summary>
        protected void ReplaceRegularReels(List<List<int>> reels, IList<int> iconsToReplace)
        {
            for (int i = 0; i < reels.Count; i++)
            {
                for (int j = 0; j < reels[i].Count; j++)
                {
                    reels[i][j] = iconsToReplace.RandomElement();
                }
            }
        }

        /// <summary>
        /// Scanning reel by reel and then row by row, the first cell inside reelBounds gets a
        /// random giant icon and every later cell inside gets giantFillIcon. Cells outside the
        /// bounds are left as they were. Contains receives the reel index first, then the row.
        /// </summary>
        protected void ReplaceGiantReels(List<List<int>> reels, Rectangle reelBounds, IList<int> giantIconsToReplace,
            int giantFillIcon)
        {
            bool giantIconAdded = false;
            for (int j = 0; j < reels.Count; j++)
            for (int i = 0; i < reels[j].Count; i++)
                if (reelBounds.Contains(j, i))
                {
                    reels[j][i] = giantIconAdded == false ? giantIconsToReplace.RandomElement() : giantFillIcon;
                    giantIconAdded = true;
                }
        }
    }
}
