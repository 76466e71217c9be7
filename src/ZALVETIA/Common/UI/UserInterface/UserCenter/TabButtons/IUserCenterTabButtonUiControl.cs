/*
 * Declares the tooltip orientation for tab buttons and the tab button contract: a Clicked event
 * plus ready, loading, locked and maintenance state setters.
 */
using System;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.TabButtons
{
    public enum UserCenterTabButtonTooltipOrientation
    {
        Top,

        Bottom
    }

    public interface IUserCenterTabButtonUiControl
    {
        event Action Clicked;
        void SetStateReady();
        void SetStateLoading();
        void SetStateLocked();
        void SetStateMaintenance();
    }
}
