/*
 * Shows an offer to buy a timed XP multiplier, with its duration and dollar price.
 * InitializeComponents binds the fields to scene nodes by id. PostInitialize then fills the
 * duration and price texts, and OnInitialize turns collect-button clicks into the
 * BuyXpMultiplierClicked event. The *_Up methods send the "up" event to each button's state
 * machine.
 */
using System;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Scene.V3.Widgets.Graph;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;
using Color = Monosyne.Color;
using Slots.Common.Lobby.Model.Payments;
using ZALVETIA.Common.UserInterface.BuyCurrency;

namespace ZALVETIA.Common.UserInterface.Popups.Buy {

    [SceneResource("Popups/PopupsXp/TripleXpLevelUpFaster.object")]
    public class BuyTripleXpPopup : PopupV3<bool>, IBuyXpMultiplierPopup
    {
        #region Nodes

        protected ControlNode _tripleXpLevelUpFaster;
        protected ButtonNode _closeBtn;
        protected ButtonNode _collectBtn;
        protected BitmapTextNode _priceText;
        protected BitmapTextNode _timeText;
        protected ControlNode _benefits_placeholder;
        protected ControlNode _popup_bounds;

        #endregion

        #region Constants

        private const int MinutesInHour = 60;

        #endregion

        #region Events

        public event Action BuyXpMultiplierClicked;

        #endregion

        #region Initialization

        public BuyTripleXpPopup(ContainerNode node) : base(node)
        {

        }

        /// <summary>
        /// Needs InitializeComponents to have run first, or the text fields are still unset.
        /// </summary>
        public void PostInitialize(XpMultiplierCurrencyInfo costInfo)
        {
            // Integer division drops leftover minutes. For example, 90 gives 1 and shows "1 HOUR",
            // 150 shows "2 HOURS", and 45 gives 0 and falls through to "45 MINUTES".
            if(costInfo.durationInMinutes / MinutesInHour > 0)
            {
                var hours = costInfo.durationInMinutes / MinutesInHour;
                if(hours == 1)
                {
                    _timeText.TextRenderer.Text = "1 HOUR";
                }
                else
                {
                    _timeText.TextRenderer.Text = $"{hours} HOURS";
                }
            } else
            {
                _timeText.TextRenderer.Text = $"{costInfo.durationInMinutes} MINUTES";
            }

            // F2 always prints two decimals, so a cost of 4.5 shows as "$4.50".
            _priceText.TextRenderer.Text = $"${costInfo.cost:F2}";
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The click only raises the event; the popup neither closes nor buys anything itself,
            // so handling is left to subscribers.
            _collectBtn.Clicked += () =>
            {
                BuyXpMultiplierClicked?.Invoke();
            };
        }

        public void AddBenefitIcons(ControlNode benefitIcons)
        {
            // The given node is parented under the placeholder, so the scene layout decides where
            // the icons sit.
            _benefits_placeholder.AddChild(benefitIcons);
        }

        #endregion

        public static class States
        {
            #region Constants

            public const string Up = "up";

            #endregion
        }

        public void CloseBtn_Up()
        {
            // This literal has the same value as States.Up.
            _closeBtn.StateMachine.SendEvent("up");
        }

        public void CollectBtn_Up()
        {
            _collectBtn.StateMachine.SendEvent("up");
        }

        protected override void InitializeComponents()
        {
            // The other nodes are searched inside this root node rather than the whole scene
            // object.
            _tripleXpLevelUpFaster = _sceneObject.FindById<ControlNode>("TripleXpLevelUpFaster");
            _closeBtn = _tripleXpLevelUpFaster.FindById<ButtonNode>("CloseBtn");
            _collectBtn = _tripleXpLevelUpFaster.FindById<ButtonNode>("CollectBtn");
            _priceText = _tripleXpLevelUpFaster.FindById<BitmapTextNode>("PriceText");
            _timeText = _tripleXpLevelUpFaster.FindById<BitmapTextNode>("TimeText");
            _benefits_placeholder = _tripleXpLevelUpFaster.FindById<ControlNode>("benefits_placeholder");
            _popup_bounds = _tripleXpLevelUpFaster.FindById<ControlNode>("popup_bounds");
            // Runs after every field is assigned.
            base.InitializeComponents();
        }
    }
}
