/*
 * Drives a payment-offer popup built from a scene resource. InitializeComponents resolves named
 * nodes under boardContent, and OnInitialize then forwards clicks on the buy button as
 * BuyBtnClicked. Callers fill in the coin amount, cost text, background image and benefit icons,
 * and choose one counter variant. Every counter setter first sends its state to the single shared
 * counter state machine and then writes its text. Because they share that state machine, the last
 * counter setter called decides which variant is shown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Scene = Slots.Common.Scene;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UserInterface.BenefitIcons;
using Slots.Common.Models;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons.SpecialItems;
using ZALVETIA.Common.Shared.DataModels.Campaigns.V2;
using ZALVETIA.Common.Shared.DataModels.Campaigns;

namespace ZALVETIA.Common.UI.UserInterface.GenericPaymentPage
{
    /// <summary>
    /// Mutable pair naming a counter kind and its number; CounterValue is a long, so only whole
    /// values fit.
    /// </summary>
    public class CounterData
    {
        #region Properties

        public CounterType Type { get; set; }
        public long      CounterValue  { get; set; }

        #endregion
    }

    [Scene.Resources.SceneResource("Popups/GenericPaymentPage/screen.object")]
    public class GenericPaymentPageScreen : PopupV3Layout<Unit>
    {
        #region Public Events

        /// <summary>
        /// Raised with no arguments on each buy-button click; the null-conditional invoke means a
        /// click with no subscribers does nothing.
        /// </summary>
        public event Action BuyBtnClicked;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Event names for several state machines; "up" is shared by the buy and close buttons.
        /// </summary>
        public static class States
        {
            public const string NoSoundHover = "noSoundHover";

            public const string YesSoundHover = "yesSoundHover";

            public const string Up = "up";

            public const string Default = "default";

            public const string Multiplayer = "multiplayer";

            public const string Hours = "hours";

            public const string Minutes = "minutes";

            public const string ItemsHolder = "itemsHolder";

            public const string Days = "days";

            public const string Hide = "hide";

            public const string Show = "show";
        }

        #endregion

        #region Fields

        protected BoundsLayoutElementNode _boardContent;

        protected ControlNode _background;
        protected ButtonNode _buyCoinsButtonNewLook;
        protected ControlNode _boostModeHolder;
        protected ButtonNode  _closeBtn;
        protected ControlNode _coinsText;
        protected ControlNode _counter;
        protected ControlNode _benefits_placeholder;
        protected ControlNode _telraniaRewards;
        protected ControlNode _tooltip_placeholder;
        protected ControlNode _popup_bounds;
        protected ContainerNode _buttonStatesContainerNewLook;
        protected SpriteNode    _placeholder_close_up;
        protected SpriteNode    _placeholder_close_down;
        protected BitmapTextNode _coinsNumber;
        protected BitmapTextNode _counterNum;
        protected BitmapTextNode _hoursNum;
        protected BitmapTextNode _minNum;
        protected BitmapTextNode _daysNum;
        protected LinearLayoutGroupNode _itemsHolder;
        protected BitmapTextNode _buttonStatesContainerNewLookCoinsNumber;

        #endregion

        #region Constructors and Destructors

        public GenericPaymentPageScreen(ContainerNode node)
            : base(node)
        {
        }

        #endregion

        #region Methods

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Subscribed here and not removed anywhere in this class, so running OnInitialize
            // twice would raise the event twice per click.
            _buyCoinsButtonNewLook.Clicked += OnClicked;
        }

        private void OnClicked() => BuyBtnClicked?.Invoke();

        #endregion

        public void SetCoinsValue(double quantity)
        {
            // Formatting comes from the ToCommaSeparatedString extension, so the shown text
            // depends on that helper, not on the culture.
            _coinsNumber.TextLineRenderer.Text = quantity.ToCommaSeparatedString();
        }

        public void SetCost(string cost)
        {
            // The cost is shown exactly as given, into the CoinsNumber node inside the button,
            // which is separate from the one under CoinsText.
            _buttonStatesContainerNewLookCoinsNumber.TextLineRenderer.Text = cost;
        }

        public void SetBg(WebImageNode imageNode)
        {
            // AddChild appends, so calling this again adds another image rather than replacing the
            // first.
            _background.AddChild(imageNode);
        }

        public void AddBenefitIcons(BenefitIconsUiControl benefitIcons)
        {
            // Also appends; repeated calls stack several icon controls in the placeholder.
            _benefits_placeholder.AddChild(benefitIcons);
        }

        public void SetMultiplier(long value)
        {
            // The state is switched before the text is written, so the multiplier layout is active
            // when the number appears.
            Counter_Multiplayer();
            _counterNum.TextLineRenderer.Text = value.ToString();
        }

        public void SetDaysTime(double value)
        {
            Counter_Days();
            // Invariant culture keeps the decimal point fixed, e.g. 1.5 renders "1.5" on any
            // device locale.
            _daysNum.TextLineRenderer.Text = value.ToString(CultureInfo.InvariantCulture);
        }

        public void SetHoursTime(double value)
        {
            Counter_Hours();
            _hoursNum.TextLineRenderer.Text = value.ToString(CultureInfo.InvariantCulture);
        }


        public void SetSpecialAlbumItems(List<AlbumSpecialItemBadgeUiControl> specialItemList)
            {
                // Switches the counter to the items layout even for an empty list; badges already
                // in the holder are kept and new ones are appended after them.
                Counter_ItemsHolder();
            foreach (var specialItem in specialItemList)
            {
                _itemsHolder.AddLayoutElementAsChild(specialItem);
            }
        }


        public void SetMinutesTime(double value)
        {
            Counter_Minutes();
            // Uses default ToString, so the formatting follows the current culture.
            _minNum.TextLineRenderer.Text = value.ToString();
        }






        #region StateMachine
        /// <summary>
        /// Each method sends one event; what the resulting state looks like is defined in the scene
        /// file.
        /// </summary>
        public void BuyCoinsButtonNewLook_NoSoundHover()
        {
            _buyCoinsButtonNewLook.StateMachine.SendEvent(States.NoSoundHover);
        }

        public void BuyCoinsButtonNewLook_YesSoundHover()
        {
            _buyCoinsButtonNewLook.StateMachine.SendEvent(States.YesSoundHover);
        }

        public void BuyCoinsButtonNewLook_Up()
        {
            _buyCoinsButtonNewLook.StateMachine.SendEvent(States.Up);
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(States.Up);
        }

        public void Counter_Default()
        {
            _counter.StateMachine.SendEvent(States.Default);
        }

        public void Counter_Multiplayer()
        {
            _counter.StateMachine.SendEvent(States.Multiplayer);
        }

        public void Counter_Hours()
        {
            _counter.StateMachine.SendEvent(States.Hours);
        }

        public void Counter_Minutes()
        {
            _counter.StateMachine.SendEvent(States.Minutes);
        }

        public void Counter_ItemsHolder()
        {
            _counter.StateMachine.SendEvent(States.ItemsHolder);
        }

        public void Counter_Days()
        {
            _counter.StateMachine.SendEvent(States.Days);
        }

        /// <summary>
        /// Only switches the rewards node's state; no content is set here.
        /// </summary>
        public void TelraniaRewards_Hide()
        {
            _telraniaRewards.StateMachine.SendEvent(States.Hide);
        }

        public void TelraniaRewards_Show()
        {
            _telraniaRewards.StateMachine.SendEvent(States.Show);
        }
        #endregion StateMachine

        #region InitializeComponents
        /// <summary>
        /// The IDs must match the scene file. The lookups are scoped so that parents resolve before
        /// children: buttons' inner nodes are searched within the button, and counter texts within
        /// _counter.
        /// </summary>
        protected override void InitializeComponents()
        {
            _boardContent = _sceneObject.FindById<BoundsLayoutElementNode>("boardContent");
            _background = _boardContent.FindById<ControlNode>("Background");
            _buyCoinsButtonNewLook = _boardContent.FindById<ButtonNode>("BuyCoinsButtonNewLook");
            _boostModeHolder = _boardContent.FindById<ControlNode>("boostModeHolder");
            _closeBtn = _boardContent.FindById<ButtonNode>("CloseBtn");
            _coinsText = _boardContent.FindById<ControlNode>("CoinsText");
            _counter = _boardContent.FindById<ControlNode>("counter");
            _benefits_placeholder = _boardContent.FindById<ControlNode>("benefits_placeholder");
            _telraniaRewards = _boardContent.FindById<ControlNode>("telraniaRewards");
            _tooltip_placeholder = _boardContent.FindById<ControlNode>("tooltip_placeholder");
            _popup_bounds = _boardContent.FindById<ControlNode>("popup_bounds");
            _buttonStatesContainerNewLook = _buyCoinsButtonNewLook.FindById<ContainerNode>("buttonStatesContainerNewLook");
            _placeholder_close_up = _closeBtn.FindById<SpriteNode>("placeholder_close_up");
            _placeholder_close_down = _closeBtn.FindById<SpriteNode>("placeholder_close_down");
            _coinsNumber = _coinsText.FindById<BitmapTextNode>("CoinsNumber");
            _counterNum = _counter.FindById<BitmapTextNode>("counterNum");
            _hoursNum = _counter.FindById<BitmapTextNode>("hoursNum");
            _minNum = _counter.FindById<BitmapTextNode>("minNum");
            _daysNum = _counter.FindById<BitmapTextNode>("daysNum");
            _itemsHolder = _counter.FindById<LinearLayoutGroupNode>("itemsHolder");
            // Searched under the button's states container, which separates it from _coinsNumber
            // even though both use the ID CoinsNumber.
            _buttonStatesContainerNewLookCoinsNumber = _buttonStatesContainerNewLook.FindById<BitmapTextNode>("CoinsNumber");
            base.InitializeComponents();
        }
        #endregion
    }
}
