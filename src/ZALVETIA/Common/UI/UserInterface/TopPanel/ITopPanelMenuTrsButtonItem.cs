/*
 * Adds disposal and a setter for the displayed TRS status tier to the top panel menu button item.
 */
using System;
using ZALVETIA.Common.UserInterface.TopPanel;
using Slots.Common.Managers.TotalRewardSocial;

namespace ZALVETIA.Common.UI.UserInterface.TopPanel
{
    public interface ITopPanelMenuTrsButtonItem : ITopPanelMenuButtonItem, IDisposable
    {
        void SetTrsStatus(TrsStatusType trsStatusType);
    }
}
