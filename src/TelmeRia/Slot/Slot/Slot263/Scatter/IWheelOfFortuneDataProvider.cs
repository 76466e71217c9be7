/*
 * Asynchronously returns a scatter response for the wheel of fortune.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot263.Scatter
{
    internal interface IWheelOfFortuneDataProvider
    {
        Task<ScatterResponse> GetResponseAsync();
    }
}
