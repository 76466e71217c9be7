/*
 * Contract for the user center's bottom screen. It exposes the scene node, placeholders and
 * holders where other controls put their content, touch hooks for closing, the inbox tab and
 * avatar buttons, and the active left and right button layouts. Callers swap content with
 * SetContent, switch tabs by a state string, play the open and close sounds and drive
 * ScreenAnimationProgress.
 */
using System;
using ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Authentication;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter
{
    public interface IUserCenterBottomScreen : IDisposable
    {
        /// <summary>
        /// Despite its name, SetVisibility is a property that can be both read and written.
        /// </summary>
        bool SetVisibility { get; set; }
        IInboxIconUiControl InboxIconUiControl { get; set; }
        ContainerNode SceneNode { get; }
        ContainerNode OverlayLoadingPlaceholder { get; }

        void SetUserInboxPromotionTooltipMultiplier(int tooltipMultiplier);

        ControlNode DoubleFriendsGiftsTooltip { get; }
        ButtonNode InboxTabButton { get; }
        ButtonNode UserAvatar { get; }
        WidgetNode CloseTouchHook { get; }
        WidgetNode BackgroundTouchHook { get; }
        ContainerNode SubmenuHolder { get; }
        ContainerNode AvatarPlaceholder { get; }
        ContainerNode BoostLightningAnimationHolder { get; }
        Size ContentSize { get; }
        /// <summary>
        /// Settable, so outside code can step the screen's animation progress.
        /// </summary>
        float ScreenAnimationProgress { get; set; }
        ContainerNode HourlyBonusHolder { get; }
        ContainerNode SpecialBonusHolder { get; }
        ControlNode BoostWheelButtonHolder { get; }
        ContainerNode TooltipTouchHookContainer { get; }

        void PlayOpenSound();
        void PlayCloseSound();

        void SetContent(AbstractNode sceneObject);
        void ToTab(string tabState);

        void SetDoubleFriendsGiftsTime(TimeSpan leftTime);

        LinearLayoutGroupNode ActiveLeftButtons { get; }
        LinearLayoutGroupNode ActiveRightButtons { get; }
    }
}
