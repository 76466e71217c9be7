/*
 * Offers an EndFreeSpin event carrying two SpinResponse values, plus Subscribe and UnSubscribe
 * calls.
 */
using System;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration
{
    public interface IFreeSpinEndPopupListener
    {
        event Action<SpinResponse, SpinResponse> EndFreeSpin;

        void Subscribe();

        void UnSubscribe();
    }
}
