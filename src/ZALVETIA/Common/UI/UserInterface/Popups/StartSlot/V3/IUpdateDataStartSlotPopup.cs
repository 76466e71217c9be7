/*
 * Passes a spin response to a start-slot popup; the interface is marked Obsolete.
 */
using System;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Tools;
using Slots.Common.Models;

namespace ZALVETIA.Common.UI.UserInterface.Popups.StartSlot.V3
{
    [Obsolete("Don't use this")]
    public interface IUpdateDataStartSlotPopup
    {
        void SetSpinResponse(SpinResponse response);
    }
}
