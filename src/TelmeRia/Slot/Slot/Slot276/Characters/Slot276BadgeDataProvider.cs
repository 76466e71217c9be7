/*
 * Supplies the two badge counts. During free spins it reads the current spin response, and on a
 * feature it asks the end-free-spins data provider for its free-spins count.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot276.FreeSpins;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276BadgeDataProvider
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot276EndFreeSpinsDataProvider _freeSpinsDataProvider;

        public Slot276BadgeDataProvider(
            IResponseProvider<SpinResponse> responseProvider,
            Slot276EndFreeSpinsDataProvider freeSpinsDataProvider)
        {
            _responseProvider = responseProvider;
            _freeSpinsDataProvider = freeSpinsDataProvider;
        }

        public int GetBadgeAmountOnFreeSpins()
        {
            // Takes the free-spins count of the first scatter win line only. If the response has
            // no scatter line, the null-conditional chain yields null and the method returns 0.
            return _responseProvider.Current.WinLines.FirstOrDefault(w => w.IsScatter)?.FreeSpinsCount ?? 0;
        }

        public int GetBadgeAmountOnFeature()
        {
            return _freeSpinsDataProvider.GetFreeSpinsCount();
        }
    }
}
