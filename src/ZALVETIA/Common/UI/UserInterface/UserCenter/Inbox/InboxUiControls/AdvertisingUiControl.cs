/*
 * An inbox row with a single play button, loaded from the video ad scene resource. A click raises
 * OnPlayVideoButtonClicked with whatever Strategy holds at that moment, and PlayBtn_Up sends the
 * "up" state to the button's state machine.
 */
using System;
using ZALVETIA.Common.UI.Model.Inbox;

using Monosyne;
using Monosyne.Fsm;
using Monosyne.MVC;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

using Slots.Common.Scene;
using Slots.Common.Scene.Resources;

using static ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls.AdvertisingUiControl;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    [SceneResource("UserInbox/TabContentPane/videoAds2.object")]
    public class AdvertisingUiControl : ScrollItemUiControl, IInboxUiControl
    {
        #region Controls

        protected ControlNode _root;
        protected ButtonNode _playBtn;
        #endregion Controls

        public event Action<IInboxItemHandlingStrategy> OnPlayVideoButtonClicked;

        public IInboxItemHandlingStrategy Strategy { get; set; }

        public static class States
        {
            public const string Up = "up";
        }

        public AdvertisingUiControl(ContainerNode root) : base(root)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The lambda reads Strategy at click time. With no subscribers, the null-conditional
            // call does nothing.
            _playBtn.Clicked += () => OnPlayVideoButtonClicked?.Invoke(Strategy);
        }

        /// <summary>
        /// State Machine Callback Play button enter state
        /// </summary>
        public void PlayBtn_Up()
        {
            _playBtn.StateMachine.SendEvent(States.Up);
        }
        protected override void InitializeComponents()
        {
            _root = _sceneObject.FindById<ControlNode>("root");
            // The button is looked up under the "root" node found just above it, so the root has
            // to be resolved first.
            _playBtn = _root.FindById<ButtonNode>("playBtn");
            base.InitializeComponents();
        }
    }
}
