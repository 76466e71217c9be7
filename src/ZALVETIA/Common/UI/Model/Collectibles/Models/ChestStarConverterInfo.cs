/*
 * Immutable snapshot of the star converter state: the star balances before and after, the applied
 * multipliers, and optional availability, pricing and chest-type flags. Only the two balances and
 * the multiplier map are required; every other value falls back to 0 or false.
 */
using System.Collections.Generic;

namespace ZALVETIA.Common.UI.Model.Collectibles.Models
{
    public class ChestStarConverterInfo
    {
        public int StarBalanceOld { get; }
        
        public int StarBalanceNew { get; }

        public int FirstConversionPrice { get; }

        public bool AbilityToConvert { get; }
        
        public bool ConversionFirstTime { get; }
        
        public int StarConverterChestType { get; }
        
        public bool IsConversionChest { get; }
        
        public int AvailabilityThreshold { get; }
        
        /// <summary>
        /// Holds the same dictionary reference the caller passed in, so later changes made through
        /// that reference are visible here.
        /// </summary>
        public Dictionary<int, int> AppliedMultipliers { get; }

        /// <summary>
        /// A caller passing only the three required arguments gets AvailabilityThreshold and
        /// FirstConversionPrice of 0, StarConverterChestType of 0, and all three flags false.
        /// </summary>
        public ChestStarConverterInfo(int starBalanceOld,
            int starBalanceNew,
            Dictionary<int, int> appliedMultipliers,
            int availabilityThreshold = 0,
            int firstConversionPrice = 0,
            bool abilityToConvert = false,
            bool conversionFirstTime = false,
            int starConverterChestType = 0,
            bool isConversionChest = false
        )
        {
            StarBalanceOld = starBalanceOld;
            StarBalanceNew = starBalanceNew;
            AppliedMultipliers = appliedMultipliers;
            AvailabilityThreshold = availabilityThreshold;
            FirstConversionPrice = firstConversionPrice;
            AbilityToConvert = abilityToConvert;
            ConversionFirstTime = conversionFirstTime;
            StarConverterChestType = starConverterChestType;
            IsConversionChest = isConversionChest;
        }
    }
}
