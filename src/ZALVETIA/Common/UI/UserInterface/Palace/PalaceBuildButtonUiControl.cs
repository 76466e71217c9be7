/*
 * Drives a palace side-bar build button. InitializeComponents finds the dim, walkthrough-effect,
 * button, notification and text nodes. OnInitialize then forwards button clicks as OnBuildClicked,
 * so that lookup must already have run, or the Clicked subscription fails. All visual changes are
 * made by sending named events to each node's state machine. The walkthrough methods dim and undim
 * through the dim node and await it, and they highlight through the walkthrough effect node.
 */
using System;
using System.Threading.Tasks;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.Palace;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Monosyne.Tools.TextRendering;
using Monosyne.Audio;
using ZALVETIA.Common.UI.UserInterface.Palace.Walkthrough;

namespace ZALVETIA.Common.UI.UserInterface.Palace
{
    [SceneResource("Palace/UiComponents/sideBarButton.object")]
    public class PalaceBuildButtonUiControl : UiControl, IDimableWalkthroughComponent
    {
        #region States

        /// <summary>
        /// These constants repeat the event names sent in the Logic region, which uses its own
        /// string literals, so a renamed state must change in both places.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string On = "on";
            public const string Off = "off";
            public const string Dimmed = "dimmed";

            public const string Show = "show";

            public const string Up = "up";
            public const string Disable = "disable";
        }

        #endregion

        #region SceneObjects

        /// <summary>
        /// _dim is the outer node: the effect and the button are found beneath it, and the
        /// notification and text are found beneath the button.
        /// </summary>
        protected ControlNode _dim;
        protected ControlNode _walkthroughFx;

        protected ButtonNode _sideBarButton;
        protected ControlNode _notification;
        protected BitmapTextNode _txt;

        #endregion

        public event Action OnBuildClicked;
        public PalaceBuildButtonUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The event is read when the click happens, so handlers added after initialization
            // still run, and a click with no subscribers does nothing.
            _sideBarButton.Clicked += () => { OnBuildClicked?.Invoke(); };
        }

        public void EnableBuildItemsNotification(int itemsCount)
        {
            // The count is shown as plain decimal text, for example 3 becomes "3". Zero and
            // negative values are not filtered out.
            _txt.TextRenderer.Text = itemsCount.ToString();

            // Sending off before on means every call ends with an on event, even when the badge
            // was already showing and only the count changed.
            Notification_Off();
            Notification_On();
        }

        public void DisableBuildItemsNotification()
        {
            Notification_Off();
        }

        public void EnableBuildButton()
        {
            _sideBarButton.Disabled = false;
            SideBarButton_Up();
        }

        public void DisableBuildButton()
        {
            _sideBarButton.Disabled = true;
            SideBarButton_Disable();
        }

        /// <summary>
        /// When isSilentBlock is true, only the input flag is set and the visual state stays as it
        /// was. When it is false, only the disable state is sent and the Disabled flag is left
        /// unchanged.
        /// </summary>
        public void DisableBuildButton(bool isSilentBlock)
        {
            if (isSilentBlock)
            {
                _sideBarButton.Disabled = true;
                return;
            }

            SideBarButton_Disable();
        }

        /// <summary>
        /// Unlike Dim_On, this posts the event and returns a task that callers can await or cancel
        /// through the token.
        /// </summary>
        public Task DimUiComponent(System.Threading.CancellationToken token)
        {
            return _dim.PostStateMachineEventAsync("on", token);
        }

        public Task UndimUiComponent(System.Threading.CancellationToken token)
        {
            return _dim.PostStateMachineEventAsync("off", token);
        }

        public void HighlightComponent()
        {
            WalkthroughFx_Show();
        }

        public void UnhighlightComponent()
        {
            WalkthroughFx_Default();
        }

        #region Logic

        public void Dim_Default() => _dim.StateMachine.SendEvent("default");
        public void Dim_On() => _dim.StateMachine.SendEvent("on");
        public void Dim_Off() => _dim.StateMachine.SendEvent("off");
        public void Dim_Dimmed() => _dim.StateMachine.SendEvent("dimmed");
        public void WalkthroughFx_Default() => _walkthroughFx.StateMachine.SendEvent("default");
        public void WalkthroughFx_Show() => _walkthroughFx.StateMachine.SendEvent("show");
        public void SideBarButton_Up() => _sideBarButton.StateMachine.SendEvent("up");
        public void SideBarButton_Disable() => _sideBarButton.StateMachine.SendEvent("disable");
        public void Notification_Off() => _notification.StateMachine.SendEvent("off");
        public void Notification_On() => _notification.StateMachine.SendEvent("on");

        #endregion

        protected override void InitializeComponents()
        {
            _dim = _sceneObject.FindById<ControlNode>("dim");
            _walkthroughFx = _dim.FindById<ControlNode>("walkthroughFx");

            _sideBarButton = _dim.FindById<ButtonNode>("sideBarButton");

            _notification = _sideBarButton.FindById<ControlNode>("notification");
            _txt = _notification.FindById<BitmapTextNode>("txt");

            base.InitializeComponents();
        }
    }
}
