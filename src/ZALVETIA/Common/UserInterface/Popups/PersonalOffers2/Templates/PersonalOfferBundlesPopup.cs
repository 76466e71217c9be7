/*
 * Drives a personal-offer popup that sells a bundle, filling in its coins, price, a bonus badge,
 * and the boost and benefit widgets. InitializeAsync reads the picked option's bundle to fill the
 * coin and price labels. RenderBundlesInfo then matches the bundle's SKU ids against the single
 * and composite tables built in the constructor to choose one bonus badge. Each visual change goes
 * through a one-line method that sends a named event to a node's state machine. Boost benefits
 * arrive through a listener added in SubscribeBenefits, which swaps the boost indicator and the
 * buy button's state. PostInitialize must supply the assets before InitializeAsync runs.
 */
namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Templates
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using ZALVETIA.Common.Model.Promocode;
    using ZALVETIA.Common.UserInterface.BoostMode.Indicator;
    using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Assets;
    using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;
    using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Model;
    using Monosyne;
    using Monosyne.Ext;
    using Monosyne.Fsm;
    using Monosyne.Renderers;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Widgets;
    using Slots.Common.API.Model.Payments;
    using Slots.Common.API.Model.SkuData;
    using Slots.Common.Scene.Resources;

    public partial class PersonalOfferBundlesPopup : PersonalOfferPopupBase
    {
        /// <summary>
        /// Hides the base class States; the values are the event names that the one-line methods at
        /// the end send, grouped by the node that receives them.
        /// </summary>
        public new static class States
        {
            public const string NoSoundHover = "noSoundHover";
            public const string YesSoundHover = "yesSoundHover";
            public const string Up = "up";
            public const string UsualBuyCoins = "usualBuyCoins";
            public const string BoostedBuyCoins = "boostedBuyCoins";
            public const string NotBoostedBuyCoins = "notBoostedBuyCoins";
            public const string UltraBoostedBuyCoins = "ultraBoostedBuyCoins";

            public const string Default = "default";
            public const string MegaBonus = "mega_bonus";
            public const string DoubleGifts = "double_gifts";
            public const string DoubleXp = "double_xp";
            public const string TripleXp = "triple_xp";
            public const string QuadXp = "quad_xp";
            public const string Coupon = "coupon";
            public const string MegaXpFriends = "mega_xp_friends";

            public const string Hide = "hide";
            public const string Show = "show";

            public const string Off = "off";
            public const string On = "on";
        }

        /// <summary>
        /// Maps a single SKU id to a renderer that casts the untyped SkuData to the type for that
        /// id. A null payload casts to null and is ignored by the renderer's null check.
        /// </summary>
        private IDictionary<int, Action<object>> _bundleInfo;
        /// <summary>
        /// Keys are id lists in ascending order, because RenderBundlesInfo compares them with the
        /// bundle's ids after sorting. The dictionary is only enumerated and then indexed with the
        /// key objects it yields.
        /// </summary>
        private IDictionary<IList<int>, Action<IList<BundleItems<object>>>> _compositeBundles;

        /// <summary>
        /// Both format fields keep the label's original text from the first render, so later
        /// renders format that template rather than text already filled in.
        /// </summary>
        private string _promocodeFormat;
        private string _megaXpFriendsFormat;

        private PersonalOfferBundlesAssets _assets;
        /// <summary>
        /// Picks the buy-button state for a boost type; a type missing here falls back to the usual
        /// state in BoostBenefitUpdate.
        /// </summary>
        private readonly IDictionary<ZALVETIA.Common.Model.BoostMode.Model.BoostType, Action> _boostButtonStates;

        private ContainerNode _benefitsHolder;
        private ContainerNode _tooltipHolder;

        private void AssignBundlesInfo()
        {
            _bundleInfo = new Dictionary<int, Action<object>>
            {
                { 51, t => RenderMegaBonus((MegaBonusSkuData)t) },
                { 66, t => RenderDoubleCoins((DoubleCoinsGiftSkuData)t) },
                { 16, t => RenderXpMultiplier((XpMultiplierSkuData)t) },
                { 58, t => RenderPromocode((PromocodeSkuData)t) }
            };

            _compositeBundles = new Dictionary<IList<int>, Action<IList<BundleItems<object>>>>
            {
                {
                    new List<int>
                    {
                        16,
                        51,
                        66
                    }, RenderMegaXpFriendsBonus
                }
            };
        }

        /// <summary>
        /// Duration is in milliseconds and is shown as whole hours rounded down, e.g. 5,400,000 ms
        /// is 1.5 hours and shows "1".
        /// </summary>
        private void RenderMegaBonus(MegaBonusSkuData skuData)
        {
            if (skuData == null)
            {
                return;
            }

            var duration = Math
                .Floor(TimeSpan.FromMilliseconds(skuData.Duration).TotalHours)
                .ToString(CultureInfo.InvariantCulture);

            _mega_bonus_txt.TextRenderer.Text = duration;
            BonusTipe_MegaBonus();
        }

        private void RenderDoubleCoins(DoubleCoinsGiftSkuData skuData)
        {
            if (skuData == null)
            {
                return;
            }

            var duration = Math
                .Floor(TimeSpan.FromMilliseconds(skuData.Duration).TotalHours)
                .ToString(CultureInfo.InvariantCulture);

            _double_gifts_txt.TextRenderer.Text = duration;
            BonusTipe_DoubleGifts();
        }

        /// <summary>
        /// Looks up the promocode by id in Promocodes; with no list or no match, the badge stays on
        /// the default state set by RenderBundlesInfo.
        /// </summary>
        private void RenderPromocode(PromocodeSkuData skuData)
        {
            if (skuData == null)
            {
                return;
            }

            var promocode = Promocodes?.FirstOrDefault(t => t.Id == skuData.PromocodeId);

            if (promocode == null)
            {
                return;
            }

            // The promocode duration is in seconds, unlike the SKU durations.
            var duration = Math.Floor(TimeSpan.FromSeconds(promocode.Duration).TotalHours)
                              .ToString(CultureInfo.InvariantCulture);

            _promocodeFormat = _promocodeFormat ?? _coupon_txt.TextRenderer.Text;

            BonusTipe_Coupon();
            // The template gets the multiplier as a whole percent and the hours, e.g. multiplier
            // 0.25 and 7200 s give 25 and "2"; the int cast truncates, so 0.255 also gives 25.
            _coupon_txt.TextRenderer.Text = string.Format(_promocodeFormat, (int)(100 * promocode.Multiplier), duration);
        }

        /// <summary>
        /// Duration is given in minutes and floored to hours, e.g. 90 minutes shows "1". A
        /// multiplier other than 2, 3 or 4 sets no badge and leaves the default.
        /// </summary>
        private void RenderXpMultiplier(XpMultiplierSkuData skuData)
        {
            if (skuData == null)
            {
                return;
            }

            // Minutes in Hours
            var duration = Math
                .Floor(TimeSpan.FromMinutes(skuData.DurationInMins).TotalHours)
                .ToString(CultureInfo.InvariantCulture);

            switch (skuData.Multiplier)
            {
                case 2:
                    BonusTipe_DoubleXp();
                    _double_xp_txt.TextRenderer.Text = duration;
                    break;
                case 3:
                    BonusTipe_TripleXp();
                    _triple_xp_txt.TextRenderer.Text = duration;
                    break;
                case 4:
                    BonusTipe_QuadXp();
                    _quad_xp_txt.TextRenderer.Text = duration;
                    break;
            }
        }

        /// <summary>
        /// Runs when the bundle holds exactly SKU ids 16, 51 and 66. Only the XP multiplier item is
        /// read, and its multiplier and floored hours fill the cached template.
        /// </summary>
        private void RenderMegaXpFriendsBonus(IList<BundleItems<object>> skuItems)
        {
            var xpMultiplierItem = skuItems.First(t => t.SkuId == 16);
            var skuData = (XpMultiplierSkuData)xpMultiplierItem?.SkuData;

            if (skuData == null)
            {
                return;
            }

            var duration = Math
                .Floor(TimeSpan.FromMinutes(skuData.DurationInMins).TotalHours)
                .ToString(CultureInfo.InvariantCulture);

            _megaXpFriendsFormat = _megaXpFriendsFormat ?? _mega_xp_friends_txt.TextRenderer.Text;

            BonusTipe_MegaXpFriends();
            _mega_xp_friends_txt.TextRenderer.Text = string.Format(_megaXpFriendsFormat, skuData.Multiplier, duration);
        }

        /// <summary>
        /// The badge is reset to default first, so every early return below leaves the default
        /// badge showing.
        /// </summary>
        private void RenderBundlesInfo()
        {
            BonusTipe_Default();

            // Only items whose id has a single-SKU renderer are kept, so the coins item with id 0
            // and any unknown ids drop out before matching.
            var skuItems = PickedOption?.Bundle?.BundleItems
                ?.FindAll(t => _bundleInfo.ContainsKey(t.SkuId)).ToList();

            if (skuItems.IsNullOrEmpty())
            {
                return;
            }

            // Example: items 66, 16, 51 sort to 16, 51, 66 and match the composite key; a
            // duplicate id, an extra id or a missing id fails the sequence match.
            foreach (var item in _compositeBundles.Keys)
            {
                if (skuItems.OrderBy(t => t.SkuId).Select(t => t.SkuId).SequenceEqual(item))
                {
                    _compositeBundles[item](skuItems);
                    return;
                }
            }

            // Without a composite match, only the first kept item in bundle order is shown, e.g.
            // items 51 and 16 show the mega bonus badge.
            _bundleInfo.TryGetValue(skuItems[0].SkuId, out var callback);
            callback?.Invoke(skuItems[0].SkuData);
        }

        public override event Action<Option<object>> AcceptOfferClicked;

        /// <summary>
        /// Builds the boost-state table and the SKU tables that the render methods use.
        /// </summary>
        public PersonalOfferBundlesPopup(ContainerNode node)
            : base(node)
        {
            _boostButtonStates = new Dictionary<ZALVETIA.Common.Model.BoostMode.Model.BoostType, Action>
            {
                { ZALVETIA.Common.Model.BoostMode.Model.BoostType.None, ButtonStatesContainerBundles_UsualBuyCoins },
                { ZALVETIA.Common.Model.BoostMode.Model.BoostType.Boost, ButtonStatesContainerBundles_BoostedBuyCoins },
                { ZALVETIA.Common.Model.BoostMode.Model.BoostType.UltraBoost, ButtonStatesContainerBundles_UltraBoostedBuyCoins }
            };

            AssignBundlesInfo();
        }

        public void PostInitialize(PersonalOfferBundlesAssets assets)
        {
            _assets = assets;
        }

        /// <summary>
        /// Requires PostInitialize to have run, since _assets is read here. Offer is assigned
        /// before the PickedOption reads below.
        /// </summary>
        public override Task InitializeAsync(IPersonalOffer offer)
        {
            Offer = offer;

            // A list without a coins item with id 0, or a null option, bundle or list, falls back
            // to zero coins and zero old amount.
            var bundleItem = PickedOption?.Bundle?.BundleItems?.FirstOrDefault(b => b.SkuId == 0);

            SetAmountOfCoins(bundleItem?.Quantity ?? 0, bundleItem?.QuantityWithoutDiscount ?? 0);
            SetCost(PickedOption?.Cost ?? 0);
            RenderBundlesInfo();

            _assets.SetSingleChild(_assets.Background, _background);

            _disclaimerText.TextRenderer.Text = _assets.DisclaimerText;
            Disclaimer_On();

            return Task.CompletedTask;
        }

        /// <summary>
        /// The holders are assigned before UpdateBenefits, which does nothing while _benefitsHolder
        /// is null.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _benefitsHolder = _benefits_placeholder;
            _tooltipHolder = _tooltip_placeholder;

            // The handler reads PickedOption at click time, so the option that is current at the
            // click is the one sent.
            _buyCoinsButtonBundles.Clicked += () => AcceptOfferClicked?.Invoke(PickedOption);

            UpdateBenefits();
        }

        protected override void SubscribeBenefits()
        {
            BenefitsProvider?.AddBenefitListener<BoostOfferBenefit>(BoostBenefitUpdate);
            UpdateBenefits();

            // Removed again in UnsubscribeBenefits together with the benefit listener.
            if (BenefitsController != null)
            {
                // Removing the handler before adding it keeps a single handler even when
                // SubscribeBenefits runs more than once.
                BenefitsController.ShowTooltipClicked -= ShowBenefitsTooltip;
                BenefitsController.ShowTooltipClicked += ShowBenefitsTooltip;
            }
        }

        protected override void UnsubscribeBenefits()
        {
            BenefitsProvider?.RemoveBenefitListener<BoostOfferBenefit>(BoostBenefitUpdate);

            if (BenefitsController != null)
            {
                BenefitsController.ShowTooltipClicked -= ShowBenefitsTooltip;
            }
        }

        /// <summary>
        /// Looks up the indicator for the picked option's page attribute. With no boost, no
        /// controls or no entry, the holder is emptied and the button returns to the usual state.
        /// </summary>
        private void BoostBenefitUpdate(BoostOfferBenefit boost)
        {
            BoostIndicatorBaseUiControl uiControl = null;

            boost?.BoostUiControls?.TryGetValue(PickedOption.PageAttributeId, out uiControl);

            if (uiControl == null)
            {
                _boostModeHolder.RemoveAllChildren();
                ButtonStatesContainerBundles_UsualBuyCoins();
                return;
            }

            _boostModeHolder.SetSingleChild(uiControl);

            _boostButtonStates.TryGetValue(boost.Type, out var boostedButtonState);
            (boostedButtonState ?? ButtonStatesContainerBundles_UsualBuyCoins).Invoke();
        }

        private void UpdateBenefits()
        {
            if (_benefitsHolder == null || BenefitsController == null)
            {
                return;
            }

            BenefitsController.ShowBenefits(BuildBenefits(), _benefitsHolder, true);
        }

        private void ShowBenefitsTooltip()
        {
            TooltipController?.ShowTooltip(BuildBenefits(), _tooltipHolder);
        }

        /// <summary>
        /// The old amount shows only when it is non-zero and differs from the new one. For example,
        /// 1,000,000 against 800,000 shows "800,000" struck through, while 0 or an equal amount
        /// hides the Switch node.
        /// </summary>
        private void SetAmountOfCoins(long amountOfCoins, long amountWithoutDiscount)
        {
            _coinsNumber.TextRenderer.Text = amountOfCoins.ToCommaSeparatedString();

            if (amountOfCoins != amountWithoutDiscount && amountWithoutDiscount != 0)
            {
                Switch_Show();
                _was_coins.TextRenderer.Text = amountWithoutDiscount.ToCommaSeparatedString();
                RenderCrossLine();
            }
            else
            {
                Switch_Hide();
            }
        }

        private void RenderCrossLine()
        {
            // The strike line is 10 units wider than the old-amount text, and its origin sits at
            // half its width; e.g. text 120 wide gives size 130 and origin 65.
            var width = _was_coins.TextLineRenderer.TextBounds.Width + 10;
            _cross_line.SpriteRenderer.Size = new Size((int)width, _cross_line.SpriteRenderer.Size.Height);
            _cross_line.TransformModel.Origin = new Vector2D(width / 2, 0);
        }

        private void SetCost(double cost)
        {
            // Invariant culture keeps a dot as the decimal separator; 4.99 shows "$4.99" and 5.0
            // shows "$5".
            _priceText.TextRenderer.Text = "$" + cost.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Each of these sends one event name from States to one node's state machine.
        /// </summary>
        public void BuyCoinsButtonBundles_NoSoundHover() => _buyCoinsButtonBundles.StateMachine.SendEvent("noSoundHover");
        public void BuyCoinsButtonBundles_YesSoundHover() => _buyCoinsButtonBundles.StateMachine.SendEvent("yesSoundHover");
        public void BuyCoinsButtonBundles_Up() => _buyCoinsButtonBundles.StateMachine.SendEvent("up");
        public void ButtonStatesContainerBundles_UsualBuyCoins() => _buttonStatesContainerBundles.StateMachine.SendEvent("usualBuyCoins");
        public void ButtonStatesContainerBundles_BoostedBuyCoins() => _buttonStatesContainerBundles.StateMachine.SendEvent("boostedBuyCoins");
        public void ButtonStatesContainerBundles_NotBoostedBuyCoins() => _buttonStatesContainerBundles.StateMachine.SendEvent("notBoostedBuyCoins");
        public void ButtonStatesContainerBundles_UltraBoostedBuyCoins() => _buttonStatesContainerBundles.StateMachine.SendEvent("ultraBoostedBuyCoins");
        public void CloseBtn_Up() => _closeBtn.StateMachine.SendEvent("up");
        public void BonusTipe_Default() => _bonus_tipe.StateMachine.SendEvent("default");
        public void BonusTipe_MegaBonus() => _bonus_tipe.StateMachine.SendEvent("mega_bonus");
        public void BonusTipe_DoubleGifts() => _bonus_tipe.StateMachine.SendEvent("double_gifts");
        public void BonusTipe_DoubleXp() => _bonus_tipe.StateMachine.SendEvent("double_xp");
        public void BonusTipe_TripleXp() => _bonus_tipe.StateMachine.SendEvent("triple_xp");
        public void BonusTipe_QuadXp() => _bonus_tipe.StateMachine.SendEvent("quad_xp");
        public void BonusTipe_Coupon() => _bonus_tipe.StateMachine.SendEvent("coupon");
        public void BonusTipe_MegaXpFriends() => _bonus_tipe.StateMachine.SendEvent("mega_xp_friends");
        public void TelraniaRewards_Hide() => _telraniaRewards.StateMachine.SendEvent("hide");
        public void TelraniaRewards_Show() => _telraniaRewards.StateMachine.SendEvent("show");
        public void Switch_Hide() => _switch.StateMachine.SendEvent("hide");
        public void Switch_Show() => _switch.StateMachine.SendEvent("show");
        public void Disclaimer_Off() => _disclaimer.StateMachine.SendEvent("off");
        public void Disclaimer_On() => _disclaimer.StateMachine.SendEvent("on");
    }
}
