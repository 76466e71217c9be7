/*
 * Maps icons to substitute icons through a table that a subclass supplies, and an id missing from
 * the table maps to itself. ActivatedIcons lists the table's keys once, on first access, so keys
 * added to the table later won't show there.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot134.SubstituteWild
{
    public abstract class Slot134BaseSubstituteIconsHolder : ISubstituteIconsHolder
    {
        private readonly Lazy<int[]> _iconsForSubstitute;
        
        protected abstract Dictionary<int, int> SubstituteIcons { get; }
        
        public int[] ActivatedIcons => _iconsForSubstitute.Value;

        protected Slot134BaseSubstituteIconsHolder()
        {
            _iconsForSubstitute = new Lazy<int[]>(() => SubstituteIcons.Keys.ToArray());
        }
        
        public int GetSubstituteIconId(int iconId)
        {
            return SubstituteIcons.TryGetValue(iconId, out var substituteIcon) ? substituteIcon : iconId;
        }
    }
}
