using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Common.Denomination
{
    /// <summary>
    /// Reads the denomination a feature was won on: the index (lowest first) of the highest
    /// denomination whose bet the spin's bet reaches, while the feature is active (by default while
    /// free spins remain). Machines that show a fixed number of denominations give that number; a
    /// higher bet then counts as the top one.
    /// </summary>
    public class DenominationHelper : IDenominationHelper
    {
        public const string DenominationPaytableTriggerType = "DENOMINATION_PAYTABLE";

        private readonly int _denominationsCount;

        public DenominationHelper() : this(int.MaxValue)
        {
        }

        public DenominationHelper(int denominationsCount)
        {
            _denominationsCount = denominationsCount;
        }

        public int UndefinedDenomination => -1;

        /// <summary>
        /// With denomination bet ids 2, 5 and 9, a spin at bet id 5 or 7 gives 1; a spin below bet
        /// id 2, or a spin without the active feature, gives UndefinedDenomination.
        /// </summary>
        public int GetLastDenomination(SpinResponse result)
        {
            if (!IsDenominationFeatureActive(result))
            {
                return UndefinedDenomination;
            }

            var reached = result.GetDenominationFeature().Count(betId => betId <= result.Bet.Id);
            return reached == 0 ? UndefinedDenomination : Math.Min(reached, _denominationsCount) - 1;
        }

        /// <summary>
        /// The prices of each icon, one row per denomination: the "DENOMINATION_PAYTABLE" feature
        /// holds one paytable for each denomination, lowest first.
        /// </summary>
        public Dictionary<int, List<List<int>>> GetDenominationPaytables(SpinResponse response)
        {
            var paytables = new Dictionary<int, List<List<int>>>();

            foreach (var paytable in response.GetFeatureValues<List<PaytableItem>>(DenominationPaytableTriggerType))
            {
                foreach (var item in paytable)
                {
                    if (!paytables.TryGetValue(item.id, out var prices))
                    {
                        prices = new List<List<int>>();
                        paytables.Add(item.id, prices);
                    }

                    prices.Add(item.prizes.Select(prize => (int)prize).ToList());
                }
            }

            return paytables;
        }

        /// <summary>
        /// The price of an icon: its first prize in the paytable, 0 for an icon the paytable lacks.
        /// </summary>
        public static int GetIconPrice(List<PaytableItem> payTable, int iconId)
        {
            var item = payTable.FirstOrDefault(x => x.id == iconId);
            return item == null ? 0 : (int)item.prizes.First();
        }

        protected virtual bool IsDenominationFeatureActive(SpinResponse result)
        {
            return result.FreeSpins.Count > 0;
        }
    }
}
