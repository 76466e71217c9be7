/*
 * Supplies slot 134's substitute table: the x2 wild (16) maps to 23 and the x3 wild (17) maps to
 * 24. All other icons stay the same.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot134.SubstituteWild
{
    public class Slot134SubstituteIconsHolder : Slot134BaseSubstituteIconsHolder
    {
        protected override Dictionary<int, int> SubstituteIcons { get; } = 
            new Dictionary<int, int>()
            {
                { Slot134Constants.WildIconX2Id, Slot134Constants.WildSubstituteIconX2Id},
                { Slot134Constants.WildIconX3Id, Slot134Constants.WildSubstituteIconX3Id},
            };
    }
}
