/*
 * Drives a purchase confirmation popup built from a scene resource. InitializeComponents looks up
 * a state node, two buttons and an amount label, and OnInitialize forwards the two buttons' clicks
 * as OnBuyClicked and OnCloseBtnClicked. SetCoins writes caller-formatted text into the label.
 * Showing and hiding go through the areYouSureStates state machine: CloseAnimation can be awaited,
 * while the SendEvent helpers do not wait.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Core;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Pachinko
{
    [SceneResource("Pachinko/MiniGame/areYouSure.object", SceneAspect.Pachinko)]
    public class PachinkoAreYouSurePopup : PopupV3Layout<Unit>
    {
        public static class States
        {
            public const string Show = "show";
            public const string Hide = "hide";
            public const string Up = "up";
        }

        public event Action OnBuyClicked;
        public event Action OnCloseBtnClicked;

        protected ControlNode _areYouSureStates;
        protected ButtonNode _buyButton;
        protected BitmapTextNode _amountTxt;
        protected ButtonNode _buttonAreYouShure;

        public PachinkoAreYouSurePopup(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Subscribes after base initialization and needs both button fields to be assigned by
        /// InitializeComponents first. If a click arrives with no subscribers, the null-conditional
        /// invoke does nothing.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _buyButton.Clicked += () => { OnBuyClicked?.Invoke(); };
            _buttonAreYouShure.Clicked += () => { OnCloseBtnClicked?.Invoke(); };
        }

        /// <summary>
        /// Unlike AreYouSureStates_Hide, this posts the hide event through the async helper, so
        /// callers can await the transition. It passes CancellationToken.None, so the wait cannot
        /// be cancelled from outside.
        /// </summary>
        public Task CloseAnimation()
        {
            return _areYouSureStates.PostStateMachineEventAsync(States.Hide, CancellationToken.None);
        }

        /// <summary>
        /// The text is shown exactly as given; no number formatting happens here.
        /// </summary>
        public void SetCoins(string coins)
        {
            _amountTxt.TextRenderer.Text = coins;
        }

        #region Controll States

        public void AreYouSureStates_Show()
        {
            _areYouSureStates.StateMachine.SendEvent(States.Show);
        }

        public void AreYouSureStates_Hide()
        {
            _areYouSureStates.StateMachine.SendEvent(States.Hide);
        }

        public void BuyButton_Up()
        {
            _buyButton.StateMachine.SendEvent(States.Up);
        }

        public void ButtonAreYouShure_Up()
        {
            _buttonAreYouShure.StateMachine.SendEvent(States.Up);
        }

        #endregion


        /// <summary>
        /// Child lookups search under areYouSureStates, so the buttons and the label must be its
        /// descendants in the scene object. All fields are filled before base.InitializeComponents
        /// runs.
        /// </summary>
        protected override void InitializeComponents()
        {
            _areYouSureStates = _sceneObject.FindById<ControlNode>("areYouSureStates");
            _buyButton = _areYouSureStates.FindById<ButtonNode>("buyButton");
            _amountTxt = _areYouSureStates.FindById<BitmapTextNode>("amountTxt");
            _buttonAreYouShure = _areYouSureStates.FindById<ButtonNode>("buttonAreYouShure");

            base.InitializeComponents();
        }
    }

}
