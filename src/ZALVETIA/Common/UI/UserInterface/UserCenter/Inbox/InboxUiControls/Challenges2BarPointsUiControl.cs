/*
 * An inbox row with a collect button nested inside a content node, loaded from the bar points
 * scene resource. Node lookup walks from the root to the content node to the button. A click
 * raises OnCollectButtonClicked with the current Strategy, and DailyQuestCollectBtn_Up sends the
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

using static ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls.Challenges2BarPointsUiControl;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    [SceneResource("UserInbox/TabContentPane/bingeBarPoints.object")]
    public class Challenges2BarPointsUiControl : ScrollItemUiControl, IInboxUiControl
    {
        #region Controls

        protected ControlNode _root;
        protected ControlNode _content;
        protected ButtonNode _dailyQuestCollectBtn;
        #endregion Controls

        public event Action<IInboxItemHandlingStrategy> OnCollectButtonClicked;

        public IInboxItemHandlingStrategy Strategy { get; set; }

        public static class States
        {
            public const string Up = "up";
        }

        public Challenges2BarPointsUiControl(ContainerNode root) : base(root)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Strategy is read when the click happens, so whatever is assigned at that moment is
            // passed to subscribers.
            _dailyQuestCollectBtn.Clicked += () => OnCollectButtonClicked?.Invoke(Strategy);
        }

        /// <summary>
        /// State Machine Callback Collect button enter state
        /// </summary>
        public void DailyQuestCollectBtn_Up()
        {
            _dailyQuestCollectBtn.StateMachine.SendEvent(States.Up);
        }
        protected override void InitializeComponents()
        {
            _root = _sceneObject.FindById<ControlNode>("root");
            _content = _root.FindById<ControlNode>("content");
            // The button is searched inside the content node rather than directly under the root.
            _dailyQuestCollectBtn = _content.FindById<ButtonNode>("dailyQuestCollectBtn");
            base.InitializeComponents();
        }
    }
}
