/*
 * Builds the boost benefits popup from its scene resource and exposes it to callers through buy
 * and info click events. InitializeComponents finds the popup's nodes by id, and OnInitialize
 * forwards clicks on the buy and info buttons to the public BuyButtonClicked and InfoButtonClicked
 * events. Callers fill in the price and duration with PostInitialize. They build the per-feature
 * icons asynchronously with SetBoostableFeatureIcon, then set each feature's multiplier with
 * SetBenefitMultiplier, which only reaches icons already held in the feature dictionary. The
 * remaining public methods send named events to the state machines of the buttons and the info
 * container, and Dispose tears down the icons and the initializer.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALVETIA.Common.UserInterface.BenefitIcons;
using ZALVETIA.Common.Model.BoostMode.Model;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.API.Model.BoostMode;
using Slots.Common.Helpers;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;
using Logger = XLog.Logger;
using LogManager = XLog.LogManager;

namespace ZALVETIA.Common.UserInterface.BoostMode.BenefitsPopupItems
{
    [SceneResource("BoostMode/BenefitsPopup/BenefitsPopup.object")]
    public class BenefitsPopup : PopupV3Layout<Unit>, IBenefitsPopup
    {
        private static readonly Logger Logger = LogManager.Default.GetLogger("BenefitsPopup");
        /// <summary>
        /// Wraps the asynchronous icon build in SetBoostableFeatureIcon; its Token is passed to the
        /// icon factory, and it is disposed together with the popup.
        /// </summary>
        private readonly SafeInitializer _safeInitializer = new SafeInitializer();
       
        private readonly IBenefitIconFactory _iconFactory;
        protected ContainerNode _iconsContainer;
        protected BitmapTextNode _purchaseText;
        protected ControlNode _infoButtonContainer;
        protected ButtonNode _closeBtn;
        protected ButtonNode _buyButton;
        protected ButtonNode _infoButton;
        protected BitmapTextNode _multiplierText;
        protected BitmapTextNode _buyButtonText;
        protected BitmapTextNode _durationText;
        protected ContainerNode _benefitsHolder;
        protected ContainerNode _petToasterPlaceholder;
        

        /// <summary>
        /// Maps each boostable feature to its icon control. It is empty until
        /// SetBoostableFeatureIcon completes, and SetBenefitMultiplier can only update features
        /// found here.
        /// </summary>
        private Dictionary<BoostableFeature, BoostBenefitsPopupIconsUiControl> _boostableFeatureIcons =
            new Dictionary<BoostableFeature, BoostBenefitsPopupIconsUiControl>();

        public BenefitsPopup(ContainerNode rootNode, IBenefitIconFactory iconFactory) : base(rootNode)
        {
            _iconFactory = iconFactory;
        }
        
        public override OrientationInPortrait OrientationInPortrait => OrientationInPortrait.ScaleToFit;
        /// <summary>
        /// Requires InitializeComponents to have run, because it writes through the found text
        /// nodes. The same duration string goes to both the duration text and the purchase text via
        /// SetDuration.
        /// </summary>
        public void PostInitialize(string price, string durationHours)
        {
            _buyButtonText.TextRenderer.Text = price;
            SetDuration(durationHours);
        }
        
        /// <summary>
        /// Attaches a prebuilt icons control as a child of the benefits holder node; the popup
        /// keeps no reference of its own to it.
        /// </summary>
        public void AddBenefitIcons(BenefitIconsUiControl benefitIcons)
        {
            _benefitsHolder.AddChild(benefitIcons);
        }

        public event Action BuyButtonClicked;
        public event Action InfoButtonClicked;

        /// <summary>
        /// Names of the events that the methods at the end of the class send to the state machines
        /// of the popup's nodes.
        /// </summary>
        public static class States
        {
            public const string Show = "show";
            public const string Hide = "hide";
            public const string NoSoundHover = "noSoundHover";
            public const string YesSoundHover = "yesSoundHover";
            public const string Up = "up";
            public const string Init = "init";
        }
        
        /// <summary>
        /// The dictionary is reset to empty first, so while the factory is awaited,
        /// SetBenefitMultiplier logs an error for every feature. The factory builds the icons into
        /// _iconsContainer from boostInfo, and its result replaces the dictionary.
        /// </summary>
        public async Task SetBoostableFeatureIcon(BoostInfo boostInfo)
        {
            _boostableFeatureIcons = new Dictionary<BoostableFeature, BoostBenefitsPopupIconsUiControl>();
            _boostableFeatureIcons = await _safeInitializer.InitializeAsync(this, async () =>
                await _iconFactory.CreateFeatureDictionary<BoostBenefitsPopupIconsUiControl>(boostInfo, _iconsContainer,
                    _safeInitializer.Token));
        }
        
        /// <summary>
        /// Only features that received an icon from the last SetBoostableFeatureIcon call are
        /// updated; for any other feature nothing changes and an error is logged.
        /// </summary>
        public void SetBenefitMultiplier(BoostableFeature feature, int multiplier, BoostType boostType)
        {
            if (_boostableFeatureIcons.ContainsKey(feature))
            {
                _boostableFeatureIcons[feature].SetMultiplierText(multiplier, boostType);
                return;
            }
            Logger.Error($"Not correct feature type : {feature}");
        }

        /// <summary>
        /// Uses the button fields set by InitializeComponents. The handlers only forward clicks to
        /// the public events, which may have no subscribers.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _buyButton.Clicked += OnBuyButtonClicked;
            _infoButton.Clicked += OnInfoButtonClicked;
        }

        private void SetDuration(string hours)
        {
            _durationText.TextRenderer.Text = hours;
            _purchaseText.TextRenderer.Text = hours;
        }

        /// <summary>
        /// The null-conditional invoke ignores a click when no one subscribes to the event.
        /// </summary>
        private void OnBuyButtonClicked()
        {
            BuyButtonClicked?.Invoke();
        }

        private void OnInfoButtonClicked()
        {
            InfoButtonClicked?.Invoke();
        }

        /// <summary>
        /// On managed disposal, children are first removed from the icons container, then the
        /// initializer is disposed, then each icon control in the dictionary. The base is disposed
        /// in both paths.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _iconsContainer.RemoveAllChildren();
                _safeInitializer.Dispose();
                foreach (var feature in _boostableFeatureIcons.Keys)
                {
                    _boostableFeatureIcons[feature].Dispose();
                }
            }
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each of these methods sends one States event to a single node's state machine, so that
        /// node must already have been found by InitializeComponents.
        /// </summary>
        public void InfoButtonContainer_Show()
        {
            _infoButtonContainer.StateMachine.SendEvent(States.Show);
        }

        public void InfoButtonContainer_Hide()
        {
            _infoButtonContainer.StateMachine.SendEvent(States.Hide);
        }

        public void InfoButton_NoSoundHover()
        {
            _infoButton.StateMachine.SendEvent(States.NoSoundHover);
        }

        public void InfoButton_YesSoundHover()
        {
            _infoButton.StateMachine.SendEvent(States.YesSoundHover);
        }

        public void InfoButton_Up()
        {
            _infoButton.StateMachine.SendEvent(States.Up);
        }

        public void CloseBtn_NoSoundHover()
        {
            _closeBtn.StateMachine.SendEvent(States.NoSoundHover);
        }

        public void CloseBtn_YesSoundHover()
        {
            _closeBtn.StateMachine.SendEvent(States.YesSoundHover);
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(States.Up);
        }

        public void BuyButton_NoSoundHover()
        {
            _buyButton.StateMachine.SendEvent(States.NoSoundHover);
        }

        public void BuyButton_YesSoundHover()
        {
            _buyButton.StateMachine.SendEvent(States.YesSoundHover);
        }

        public void BuyButton_Init()
        {
            _buyButton.StateMachine.SendEvent(States.Init);
        }

        public void BuyButton_Up()
        {
            _buyButton.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// Looks up nodes by id in the loaded scene object before the base runs. The info button is
        /// searched inside its container and the buy button text inside the buy button, so those
        /// parents must be found first.
        /// </summary>
        protected override void InitializeComponents()
        {
            _iconsContainer = _sceneObject.FindById<ContainerNode>("iconsContainer");
            _purchaseText = _sceneObject.FindById<BitmapTextNode>("PurchaseText");
            _infoButtonContainer = _sceneObject.FindById<ControlNode>("InfoButtonContainer");
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _buyButton = _sceneObject.FindById<ButtonNode>("BuyButton");
            _multiplierText = _sceneObject.FindById<BitmapTextNode>("MultiplierText");
            _infoButton = _infoButtonContainer.FindById<ButtonNode>("InfoButton");
            _buyButtonText = _buyButton.FindById<BitmapTextNode>("BuyButtonText");
            _durationText = _sceneObject.FindById<BitmapTextNode>("DurationText");
            _benefitsHolder = _sceneObject.FindById<ContainerNode>("benefitsHolder");
            _petToasterPlaceholder = _sceneObject.FindById<ContainerNode>("petToasterPlaceholder");
                
            base.InitializeComponents();
        }
        
    }
}
