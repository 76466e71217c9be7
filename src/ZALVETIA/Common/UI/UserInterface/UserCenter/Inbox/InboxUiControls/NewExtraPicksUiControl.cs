/*
 * Binds an inbox row for extra wheels, whose scene file is chosen through the {extraWheels}
 * placeholder, and shows the amount, a singular or plural label, and a shortened user name. The
 * collect button is subscribed in OnInitialize. A click removes the handler and then raises
 * OnClaimClicked with Strategy, so one subscription yields at most one claim.
 * SetCollectButtonState disables the button by sending 'dis'.
 */
using System;
using ZALVETIA.Common.UI.Model.Inbox;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    /// <summary>
    ///     UiControl NewExtraPicksUiControl,
    ///     <br />
    ///     located at 'UserInbox/TabContentPane/{extraWheels}.object'
    /// </summary>
    [NotUniquePerMoment(30)]
    [DynamicSceneResource("UserInbox/TabContentPane/{extraWheels}.object")]
    public class NewExtraPicksUiControl : ScrollItemUiControl, IExtraPicksUiControl
    {
        /// <summary>
        /// Wheel and Wheels go to the textChange node and switch the label; Up and Dis go to the
        /// collect button.
        /// </summary>
        public static class States
        {
            /// <summary>
            ///     textChange, FSM state 'wheel'
            /// </summary>
            public const string Wheel = "wheel";

            /// <summary>
            ///     textChange, FSM state 'wheels'
            /// </summary>
            public const string Wheels = "wheels";

            /// <summary>
            ///     collectButton, FSM state 'up'
            /// </summary>
            public const string Up = "up";

            /// <summary>
            ///     collectButton, FSM state 'dis'
            /// </summary>
            public const string Dis = "dis";
        }

        /// <summary>
        /// Length limit passed to GetShortName for the user name.
        /// </summary>
        private const int MaxNameLength = 11;

        protected ControlNode _root;
        protected ControlNode _textChange;
        protected ButtonNode _collectButton;
        protected BitmapTextNode _extraWheelAmount;
        /// <summary>
        /// Found under textChange, so it belongs to the node whose state switches between singular
        /// and plural.
        /// </summary>
        protected MultilineBitmapTextNode _text;

        public event Action<IInboxItemHandlingStrategy> OnClaimClicked;

        public IInboxItemHandlingStrategy Strategy { get; set; }

        public NewExtraPicksUiControl(ContainerNode root) : base(root)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            SubscribeButton();
        }

        public void SetCollectButtonState()
        {
            CollectButton_Dis();
        }

        /// <summary>
        /// The amount goes to Number rather than Text. Only values above 1 choose the plural: 2
        /// sends 'wheels', while 1, 0 or a negative number sends 'wheel'.
        /// </summary>
        public void SetExtraPicksAmount(int amount)
        {
            _extraWheelAmount.TextLineRenderer.Number = amount;
            if (amount > 1)
            {
                TextChange_Wheels();
            }
            else
            {
                TextChange_Wheel();
            }
        }

        public void SetUserName(string name)
        {
            // GetShortName receives the limit of 11 before the name is shown.
            _text.TextBlockRenderer.Text = name.GetShortName(MaxNameLength);
        }

        /// <summary>
        /// Unsubscribing before raising the event turns the button into a one-shot until
        /// SubscribeButton is called again.
        /// </summary>
        private void OnCollectButtonClicked()
        {
            UnSubscribeButton();
            OnClaimClicked?.Invoke(Strategy);
        }

        /// <summary>
        /// Each call adds one handler, so it pairs with one earlier removal.
        /// </summary>
        public void SubscribeButton()
        {
            _collectButton.Clicked += OnCollectButtonClicked;
        }

        public void UnSubscribeButton()
        {
            _collectButton.Clicked -= OnCollectButtonClicked;
        }

        public void TextChange_Wheel()
        {
            _textChange.StateMachine.SendEvent(States.Wheel);
        }
        public void TextChange_Wheels()
        {
            _textChange.StateMachine.SendEvent(States.Wheels);
        }
        public void CollectButton_Up()
        {
            _collectButton.StateMachine.SendEvent(States.Up);
        }
        public void CollectButton_Dis()
        {
            _collectButton.StateMachine.SendEvent(States.Dis);
        }

        /// <summary>
        /// textChange must be found before _text, which is searched inside it. The base method runs
        /// after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _root = _sceneObject.FindById<ControlNode>("root");
            _textChange = _root.FindById<ControlNode>("textChange");
            _collectButton =  _root.FindById<ButtonNode>("collectButton");
            _extraWheelAmount = _root.FindById<BitmapTextNode>("extraWheelAmount");
            _text = _textChange.FindById<MultilineBitmapTextNode>("text");
            base.InitializeComponents();
        }
    }
}
