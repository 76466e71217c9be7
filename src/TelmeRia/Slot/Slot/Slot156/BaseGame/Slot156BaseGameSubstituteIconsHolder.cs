/*
 * Maps each icon id that can be substituted to the wild that replaces it. Every id in the shared
 * duplicated-icon list becomes icon 29, and icon 13 becomes icon 30.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot156.BaseGame
{
    internal class Slot156BaseGameSubstituteIconsHolder : ISubstituteIconsHolder
    {
        private const int DynamiteWild = 29;
        private const int MultiWild = 13;
        private const int SuperDynamiteWild = 30;

        public int[] ActivatedIcons => Slot156Constants.WildDuplicatedIcons;
        protected Dictionary<int, int> SubstituteIcons { get; }

        public Slot156BaseGameSubstituteIconsHolder()
        {
            SubstituteIcons = new Dictionary<int, int>();
            ActivatedIcons.ForEach(x =>
            { 
                SubstituteIcons.Add(x, DynamiteWild);
            });
            // Add throws if 13 is already in the duplicated list.
            SubstituteIcons.Add(MultiWild, SuperDynamiteWild);
        }

        public int GetSubstituteIconId(int iconId)
        {
            // The dictionary indexer throws KeyNotFoundException for an id with no mapping.
            return SubstituteIcons[iconId];
        }
    }
}
