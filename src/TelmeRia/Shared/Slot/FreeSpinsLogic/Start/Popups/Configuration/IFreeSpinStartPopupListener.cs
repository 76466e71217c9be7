/*
 * Offers a FreeSpinStart event carrying two SpinResponse values, plus Subscribe and UnSubscribe
 * calls.
 */
using System;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration
{
    public interface IFreeSpinStartPopupListener
    {
        event Action<SpinResponse, SpinResponse> FreeSpinStart;

        void Subscribe();
        
        void UnSubscribe();
    }
}
