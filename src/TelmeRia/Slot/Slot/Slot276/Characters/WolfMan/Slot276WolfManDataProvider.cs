/*
 * Reads the multiplier feature of the current spin response: every multiplier value as a new list,
 * and the value of the first entry marked as won.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot276.Characters.WolfMan
{
    public class Slot276WolfManDataProvider
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot276WolfManDataProvider(IResponseProvider<SpinResponse> responseProvider)
        {
            _responseProvider = responseProvider;
        }

        public IList<int> GetAllMultipliers()
        {
            // Example: entries 2, 5 (won) and 3 give [2, 5, 3] here, and 5 from GetWinMultiplier.
            return _responseProvider.Current.GetMultiplierFeature()
                .Select(m => m.MultiplierValue)
                .ToList();
        }

        public int GetWinMultiplier()
        {
            // First throws InvalidOperationException when no entry has Won set.
            return _responseProvider.Current.GetMultiplierFeature()
                .First(m => m.Won)
                .MultiplierValue;
        }
    }
}
