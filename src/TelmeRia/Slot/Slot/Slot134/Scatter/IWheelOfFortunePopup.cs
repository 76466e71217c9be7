/*
 * A wheel of fortune popup contract. Sectors are built from the total bet and the multipliers, and
 * the popup is then shown, rotated, and stopped with a scatter response.
 */
using TelmeRia.Core.ReelNetAPI;
using Monosyne;
using Slots.Common.StagesBase;
using System;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot134.Scatter
{
    /// <summary>
    /// Provides method for controllong feature scene
    /// </summary>
    public interface IWheelOfFortunePopup : IPopupV3<Unit>, IContentViewWithResult<Unit>, IDisposable
    {
        void InitSectors(long totalBet, float[] multipliers);
        Task ShowAsync();
        Task<int> StartRotateAsync();
        Task StopRotateAsync(ScatterResponse response);
    }
}
