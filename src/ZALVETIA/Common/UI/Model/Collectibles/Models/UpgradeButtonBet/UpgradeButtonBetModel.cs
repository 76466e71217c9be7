/*
 * Pairs a minimum bet with an upgrade package and orders these pairs by MinBet; MaxBet stays 0
 * until a caller assigns it after construction.
 */
using System;
using ZALVETIA.Common.UI.Model.Collectibles.Models.UpgradeButtonBet.Package;

namespace ZALVETIA.Common.UI.Model.Collectibles.Models.UpgradeButtonBet
{
    public class UpgradeButtonBetModel : IComparable<UpgradeButtonBetModel>
    {
        public long MinBet { get; }
        
        public long MaxBet { get; set; }
        
        public IUpgradeButtonBetPackageModel Package { get; }

        public UpgradeButtonBetModel(long minBet, IUpgradeButtonBetPackageModel package)
        {
            MinBet = minBet;
            Package = package;
        }

        /// <summary>
        /// Returns 0 for the same instance and 1 against null, so null sorts first; otherwise it
        /// compares MinBet, e.g. 100 against 500 gives a negative result.
        /// </summary>
        public int CompareTo(UpgradeButtonBetModel other)
        {
            if (ReferenceEquals(this, other))
            {
                return 0;
            }

            if (other is null)
            {
                return 1;
            }
            
            return MinBet.CompareTo(other.MinBet);
        }
    }
}
