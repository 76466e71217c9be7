/*
 * Vault promocode inbox item contract: a count of identical promocodes, a ushort percent, a
 * trimmed name, a timer set from a TimeSpan, a caller-supplied background, exposed bounds, and a
 * way to disable the apply button.
 */
using System;
using Slots.Common;
using Monosyne;
using Monosyne.MVC;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls.Promocodes
{
    public interface IVaultPromocodeUiControl : IInboxUiControl, IScrollItem, IDisposable
    {
        void SetAmountIdenticalPromocodeCount(int count);
        void SetPercentVaultPromocodeValue(ushort value);
        void SetTrimmedPromocodeVaultName(string name);
        void SetVaultPromocodeTimerValue(TimeSpan timeSpan);
        void DisableApplyButton();
        void SetBackground(AbstractNode abstractNode);
        Rectangle Bounds { get; }
    }
}
