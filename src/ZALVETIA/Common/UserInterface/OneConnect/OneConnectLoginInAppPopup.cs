/*
 * In-app popup asking the player to sign in with OneConnect or Facebook. Clicking either sign-in
 * button closes it with a ReloginEvent for that credential type. OnInitialize relays the base
 * popup's close result into Closed as an InAppResult. SetBonus writes the bonus into both coin
 * labels, or hides both coin panels when it is zero. The remaining public methods send named
 * events to the scene nodes' state machines, which own the visual transitions.
 */
using System;
using Autofac;
using ZALVETIA.Common.UserInterface.Popups;
using ZALVETIA.Common.UserInterface.Popups.InApp;
using Monosyne.Ext;
using Monosyne.MVC;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Analytics;
using Slots.Common.Audio;
using Slots.Common.Authentication;
using Slots.Common.Authentication.Model;
using Slots.Common.Common;
using Slots.Common.Events;
using Slots.Common.GameCommon;
using Slots.Common.JallerenWrapper;
using Slots.Common.JallerenWrapper.ServiceContracts;
using Slots.Common.Navigation;
using Slots.Common.Popup;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System.Threading.Tasks;
using ZALVETIA.Common.ExtendedPushNotifications;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using Monosyne.Fsm;
using System.Threading;

namespace ZALVETIA.Common.UserInterface.OneConnect
{
    [SceneResourceAttribute("OneConnect/InAppPopup/scene.object", SceneAspect.V3)]
    public class OneConnectLoginInAppPopup : PopupV3<ReloginEvent>, IInAppPopup<ReloginEvent>
    {

        #region Enums

        public enum PopupState
        {
            One,
            FbOne
        }

        #endregion

        #region States
        
        /// <summary>
        /// Event names sent to node state machines.
        /// </summary>
        public static class States {
            public const string OneFb = "OneFb";
            public const string One = "One";
            public const string Up = "up";
            public const string CoinsShow = "CoinsShow";
            public const string CoinsHide = "CoinsHide";
        }

        #endregion

        #region Fields

        /// <summary>
        /// Filled in InitializeComponents. Every node except _container is looked up beneath
        /// _container.
        /// </summary>
        protected ControlNode _container;
        protected ButtonNode _closeBtn;
        protected ButtonNode _facebookConnectButton;
        protected ButtonNode _tootipButton;
        protected ControlNode _coinsStatesOneFb;
        protected ButtonNode _oneConnectButton;
        protected ContainerNode _tooltipContainer;
        protected ControlNode _coinsStatesOne;
        protected BitmapTextNode _coinsStatesOneFbCoinsCount;
        protected BitmapTextNode _coinsStatesOneCoinsCount;

        /// <summary>
        /// Fixed value returned for this popup's fade-out.
        /// </summary>
        public float FadeOut { get { return 0.35f; } }
        public bool StopGameSounds { get { return false; } }

        /// <summary>
        /// Raised from the OnClosed handler registered in OnInitialize, with an InAppResult
        /// wrapping the close value.
        /// </summary>
        public event Action<InAppResult<ReloginEvent>> Closed;

        /// <summary>
        /// Exposes the sign-in and tooltip nodes so outside code can wire them up.
        /// </summary>
        public ButtonNode OneButton
        {
            get { return _oneConnectButton; }
        }

        public ButtonNode FbButton
        {
            get { return _facebookConnectButton; }
        }

        public ButtonNode TooltipButton
        {
            get { return _tootipButton; }
        }

        public ContainerNode TooltipContainer
        {
            get { return _tooltipContainer; }
        }

        public override OrientationInPortrait OrientationInPortrait { get { return OrientationInPortrait.DirectionAndOppositeToSide; } }

        #endregion

        #region Initialization

        public OneConnectLoginInAppPopup(ContainerNode node) : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            // Relies on the button fields already being assigned, since the subscriptions below
            // dereference them.
            OnClosed += result =>
            {
                // Success is true only when a ReloginEvent came back. Closing without one yields
                // false with a null payload.
                var inAppResult = new InAppResult<ReloginEvent>(result != null, result);
                if (Closed != null)
                    Closed(inAppResult);
            };

            OneButton.Clicked += () => Close(new ReloginEvent(CredentialType.OneConnect));

            FbButton.Clicked += () => Close(new ReloginEvent(CredentialType.Facebook));
        }

        #endregion

        /// <summary>
        /// Any nonzero amount, including a negative one, writes the same string into both labels.
        /// Neither branch sends CoinsShow, so panels hidden by an earlier zero call stay hidden.
        /// </summary>
        public void SetBonus(long oneConnectBonusAmount)
        {
            if(oneConnectBonusAmount != 0)
                _coinsStatesOneCoinsCount.TextRenderer.Text = _coinsStatesOneFbCoinsCount.TextRenderer.Text = oneConnectBonusAmount.ToCommaSeparatedString();
            else
            {
                CoinsStatesOneFb_CoinsHide();
                CoinsStatesOne_CoinsHide();
            }
        }

        /// <summary>
        /// Returns an already completed task with true. There is nothing to load, and the token is
        /// not used.
        /// </summary>
        public Task<bool> LoadAsync(CancellationToken cancellation = default(CancellationToken))
        {
            return Task.FromResult(true);
        }

        #region Methods

        /// <summary>
        /// Sends OneFb or One to the container's state machine. The layout each event produces is
        /// defined in the scene.
        /// </summary>
        public void Container_OneFb() {
			_container.StateMachine.SendEvent(States.OneFb);
		}
		
		public void Container_One() {
			_container.StateMachine.SendEvent(States.One);
		}
		
		public void CloseBtn_Up() {
			_closeBtn.StateMachine.SendEvent(States.Up);
		}
		
		public void FacebookConnectButton_Up() {
			_facebookConnectButton.StateMachine.SendEvent(States.Up);
		}
		
		public void TootipButton_Up() {
			_tootipButton.StateMachine.SendEvent(States.Up);
		}
		
		/// <summary>
		/// The CoinsShow and CoinsHide pairs target the OneFb and One coin panels separately.
		/// SetBonus uses only the hide methods.
		/// </summary>
		public void CoinsStatesOneFb_CoinsShow() {
			_coinsStatesOneFb.StateMachine.SendEvent(States.CoinsShow);
		}
		
		public void CoinsStatesOneFb_CoinsHide() {
			_coinsStatesOneFb.StateMachine.SendEvent(States.CoinsHide);
		}
		
		public void OneConnectButton_Up() {
			_oneConnectButton.StateMachine.SendEvent(States.Up);
		}
		
		public void CoinsStatesOne_CoinsShow() {
			_coinsStatesOne.StateMachine.SendEvent(States.CoinsShow);
		}
		
		public void CoinsStatesOne_CoinsHide() {
			_coinsStatesOne.StateMachine.SendEvent(States.CoinsHide);
		}

		#endregion

		#region Interface Methods

		protected override void InitializeComponents() {
			_container = _sceneObject.FindById<ControlNode>("container");
			_closeBtn = _container.FindById<ButtonNode>("CloseBtn");
			_facebookConnectButton = _container.FindById<ButtonNode>("facebookConnectButton");
			_tootipButton = _container.FindById<ButtonNode>("TootipButton");
			_coinsStatesOneFb = _container.FindById<ControlNode>("CoinsStatesOneFb");
			_oneConnectButton = _container.FindById<ButtonNode>("oneConnectButton");
			_tooltipContainer = _container.FindById<ContainerNode>("tooltipContainer");
			_coinsStatesOne = _container.FindById<ControlNode>("CoinsStatesOne");
			// Both coin labels share the id "CoinsCount", so each is found through its own parent
			// panel.
			_coinsStatesOneFbCoinsCount = _coinsStatesOneFb.FindById<BitmapTextNode>("CoinsCount");
			_coinsStatesOneCoinsCount = _coinsStatesOne.FindById<BitmapTextNode>("CoinsCount");
			
			base.InitializeComponents();
		}
		
		#endregion
	}
}
