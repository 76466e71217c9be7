using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Common.Denomination
{
    /// <summary>
    /// The helper of a machine without denominations: no spin has a denomination or its paytables.
    /// </summary>
    public class NullDenominationHelper : IDenominationHelper
    {
        public int UndefinedDenomination => -1;

        public int GetLastDenomination(SpinResponse result)
        {
            return UndefinedDenomination;
        }

        public Dictionary<int, List<List<int>>> GetDenominationPaytables(SpinResponse response)
        {
            return new Dictionary<int, List<List<int>>>();
        }
    }
}
