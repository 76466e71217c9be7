/*
 * Binds an extra-picks inbox row, whose scene file is chosen through the {extraPicks} placeholder
 * in a dynamic resource path, and shows a user name and a pick count. The claim button is
 * subscribed in OnInitialize. A click removes the handler before raising OnClaimClicked with
 * Strategy, so each subscription yields at most one claim until SubscribeButton runs again.
 * SetCollectButtonState puts the button into 'dis'.
 */
using System;
using ZALVETIA.Common.UI.Model.Inbox;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    /// <summary>
    ///     UiControl ExtraPicksUiControl,
    ///     <br />
    ///     located at 'UserInbox/TabContentPane/{extraPicks}.object'
    /// </summary>
    [NotUniquePerMoment(2)]
    [DynamicSceneResource("UserInbox/TabContentPane/{extraPicks}.object")]
    public class ExtraPicksUiControl : ScrollItemUiControl, IExtraPicksUiControl
    {
        public static class States
        {
            /// <summary>
            ///     claimButton, FSM state 'up'
            /// </summary>
            public const string Up = "up";

            /// <summary>
            ///     claimButton, FSM state 'dis'
            /// </summary>
            public const string Dis = "dis";
        }

        protected ControlNode _root;
        protected BitmapTextNode _textLine_1;
        protected BitmapTextNode _textLine_2;
        protected BitmapTextNode _extraPickAmount;
        protected ButtonNode _claimButton;

        /// <summary>
        /// Fires with Strategy once per subscription of the click handler.
        /// </summary>
        public event Action<IInboxItemHandlingStrategy> OnClaimClicked;

        public IInboxItemHandlingStrategy Strategy { get; set; }

        public ExtraPicksUiControl(ContainerNode root) : base(root)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            SubscribeButton();
        }

        /// <summary>
        /// Unsubscribing first blocks a second claim from a repeated click.
        /// </summary>
        private void OnClaimButtonClicked()
        {
            UnSubscribeButton();
            OnClaimClicked?.Invoke(Strategy);
        }

        /// <summary>
        /// Each call adds one handler, so it should follow a click or an UnSubscribeButton call.
        /// </summary>
        public void SubscribeButton()
        {
            _claimButton.Clicked += OnClaimButtonClicked;
        }

        public void UnSubscribeButton()
        {
            _claimButton.Clicked -= OnClaimButtonClicked;
        }

        /// <summary>
        /// Written as plain decimal text, for example 3 becomes "3".
        /// </summary>
        public void SetExtraPicksAmount(int amount)
        {
            _extraPickAmount.TextLineRenderer.Text = amount.ToString();
        }

        public void SetUserName(string name)
        {
            _textLine_1.TextRenderer.Text = name;
        }

        /// <summary>
        /// The button is only disabled here; nothing in this class moves it back to 'up' on its
        /// own.
        /// </summary>
        public void SetCollectButtonState()
        {
            ClaimButton_Dis();
        }
        public void ClaimButton_Up()
        {
            _claimButton.StateMachine.SendEvent(States.Up);
        }
        public void ClaimButton_Dis()
        {
            _claimButton.StateMachine.SendEvent(States.Dis);
        }

        protected override void InitializeComponents()
        {
            _root = _sceneObject.FindById<ControlNode>("root");
            _textLine_1 = _root.FindById<BitmapTextNode>("textLine_1");
            _textLine_2 = _root.FindById<BitmapTextNode>("textLine_2");
            _extraPickAmount = _root.FindById<BitmapTextNode>("extraPickAmount");
            _claimButton = _root.FindById<ButtonNode>("claimButton");
            base.InitializeComponents();
        }
    }
}
