/*
 * Reads denomination data from spin responses: the last denomination, and paytables keyed by
 * denomination. It also exposes a value meaning undefined denomination.
 */
using TelmeRia.Core.ReelNetAPI;
using System.Collections.Generic;

namespace TelmeRia.Slot.Common.Denomination
{
    public interface IDenominationHelper
    {
        int UndefinedDenomination { get; }
        int GetLastDenomination(SpinResponse result);
        Dictionary<int, List<List<int>>> GetDenominationPaytables(SpinResponse response);
    }
}
