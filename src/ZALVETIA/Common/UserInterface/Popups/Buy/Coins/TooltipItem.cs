/*
 * Drives a single tooltip scene object whose content panel switches between one layout per reward
 * kind, each selected by sending a state name from States to the panel's state machine. Each
 * public Set…State or Set…Info method first switches the panel to its layout and then fills that
 * layout's text nodes from its arguments, so callers make one such call per display. Several
 * layouts share text nodes, so the value last written is the one that shows. Nested state machines
 * for stars, item count and rarity are driven the same way. All node fields are resolved by id in
 * InitializeComponents and stay null until that runs.
 */
namespace ZALVETIA.Common.UserInterface.Popups.Buy.Coins
{
    using System.Collections.Generic;
    using Monosyne.Events;
    using Monosyne.Ext;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Monosyne.Utilities;
    using Slots.Common.Scene.Resources;
    using Slots.Common.Screen;
    using Slots.Common.Utils;
    using XLog;
    using System;
    using System.Globalization;

    
    [NotUniquePerMoment, SceneResource("Popups/PaymentPage/tooltipsContent.object")]
    public class TooltipItem : UiControl
    {    
        #region Static

        /// <summary>
        /// Event names sent to the scene's state machines; each string must match a state name
        /// authored in the tooltip scene, and renaming one here silently stops that transition.
        /// </summary>
        public static class States
        {
            public const string Chest = "chest";
            public const string Mgap = "mgap";
            public const string StatusPoints = "status_points";
            public const string HyperPower = "hyper_power";
            public const string Vault = "vault";
            public const string TripleXp = "triple_xp";
            public const string QuadXp = "quad_xp";
            public const string DoubleFriendsGift = "double_friends_gift ";
            public const string MegaBonus = "mega_bonus";
            public const string Ticket = "ticket";
            public const string ExtraPicks = "extra_picks";
            public const string SkipMissionCard = "skip_mission_card";
            public const string LuckyScratch = "lucky_scratch";
            public const string ExtraKeys = "extra_keys";
            public const string JokerChest = "jokerChest";
            public const string StampCard = "stamp_card";
            public const string GoldJokerChest = "goldJokerChest";
            public const string Box = "box";
            public const string Bar = "bar";
            public const string TreatPoints = "treatPoints";
            public const string CraftingJokerBox = "CraftingJokerBox"; 
            public const string ExpressSuperBonus = "ExpressSuperBonus";
            public const string PromotionWheel = "promotionWheel";
            public const string ExternalBonusGame = "ExternalBonusGame";
            public const string WashMe = "washMe";
            public const string ScapeBox = "scapeBox";
            public const string LantavexMax = "lantavexMax";
            public const string GoldenWheel = "goldenWheel";

            public const string OneItem = "oneItem";
            public const string TwoItems = "twoItems";

            /// <summary>
            /// These follow the "{0}_stars" pattern that SetChestInfo formats at run time, so the
            /// format and these names must stay in step.
            /// </summary>
            public const string N1Stars = "1_stars";
            public const string N2Stars = "2_stars";
            public const string N3Stars = "3_stars";
            public const string N4Stars = "4_stars";
            public const string N5Stars = "5_stars";

            public const string N1Rarity = "1_rarity";
            public const string N2Rarity = "2_rarity";
            public const string N3Rarity = "3_rarity";
            public const string N4Rarity = "4_rarity";
            public const string N5Rarity = "5_rarity";
        }

        #endregion

        #region ComponentProperities

        protected ControlNode _tooltipContentStates;
        protected ControlNode _starsStatesContainer;
        /// <summary>
        /// Shared by the chest, status point and skip mission card layouts; each writer overwrites
        /// the others' value.
        /// </summary>
        protected BitmapTextNode _count;
        /// <summary>
        /// Written by both SetChestInfo and SetBoxInfo, so the box layout shows whatever total was
        /// set last.
        /// </summary>
        protected BitmapTextNode _totalCount;
        /// <summary>
        /// Container that receives an external control through SetTooltipContent.
        /// </summary>
        protected ContainerNode _iconHolder;
        protected BitmapTextNode _chestName;
        protected BitmapTextNode _daysTxt;
        protected BitmapTextNode _hoursTxt;
        protected BitmapTextNode _vaultHoursTxt;
        protected BitmapTextNode _couponTxt;
        protected BitmapTextNode _extraPicksTotalCount;
        protected BitmapTextNode _extraPicksName;
        protected BitmapTextNode _luckyScratchMultiplier;
        protected BitmapTextNode _extraKeysTotalCount;
        protected BitmapTextNode _boxCount;
        protected ControlNode _rarity;
        protected BitmapTextNode _boxName;
        protected BitmapTextNode _barCount;
        protected BitmapTextNode _pick_amount;
        protected BitmapTextNode _expressSuperBonusTxt;
        protected MultilineBitmapTextNode _machine_text;
        protected BitmapTextNode _machine_title;
        protected BitmapTextNode _externalBonusGame_line2;
        protected BitmapTextNode _externalBonusGame_line1;
        protected BitmapTextNode _externalBonusGame_title;
        protected BitmapTextNode _washMe_line2;
        protected BitmapTextNode _washMe_line1;
        protected BitmapTextNode _washMe_title;
        protected BitmapTextNode _scapeBoxMinValue;
        protected BitmapTextNode _scapeBox;
        protected BitmapTextNode _boxDescription;
        protected ControlNode _stars;

        #endregion

        /// <summary>
        /// Fixed values shown by SetHyperPowerState whatever the caller's data, 2 in the hours
        /// field and 7 in the days field.
        /// </summary>
        private const int HpHoursValue = 2;
        private const int HpDaysValue = 7;
        private const int SecondsPerHour = 3600;
        private const int PercentMultiplier = 100;

        public TooltipItem(AbstractNode rootNode) : base(rootNode)
        {
        }
        
        /// <summary>
        /// Adds the given control as a child of the icon holder without removing earlier ones, so
        /// repeated calls stack children.
        /// </summary>
        public void SetTooltipContent(UiControl tooltipUiControl)
        {
            _iconHolder.AddChild(tooltipUiControl);
        }

        /// <summary>
        /// Picks the chest layout from chestType: 25 and 50 switch to their joker chest layouts and
        /// return at once, leaving stars, counts and name untouched; any other value uses the plain
        /// chest layout and goes on to fill them.
        /// </summary>
        public void SetChestInfo(int chestType, int count, int totalCount, int rareness, string chestName)
        {

            switch (chestType)
            {
                case 25:
                    TooltipContentStates_JokerChest();
                    return;
                case 50:
                    TooltipContentStates_GoldJokerChest();
                    return;
                default:
                    TooltipContentStates_Chest();
                    break;
            }

            // More than one item selects the two-item star layout; zero, one or a negative count
            // selects the one-item layout.
            _starsStatesContainer.PostStateMachineEvent(count > 1 ? States.TwoItems : States.OneItem);

            // Builds the star state name from rareness, e.g. 3 gives "3_stars"; a value outside 1
            // to 5 yields a name that matches no States constant.
            _stars.StateMachine.SendEvent(new ParamEvent<string>(string.Format("{0}_stars", rareness)));
            
            _count.TextRenderer.Text = count.ToString();
            _totalCount.TextRenderer.Text = totalCount.ToString();
            
            // A null, empty or blank name keeps whatever text the node already shows; otherwise
            // the name is shown upper-cased.
            if(!string.IsNullOrWhiteSpace(chestName))
                _chestName.TextRenderer.Text = chestName.ToUpper();
        }

        public void SetBoxInfo(int boxType, int count, int totalCount, int rareness, string boxName)
        {
            TooltipContentStates_Box();
            
            // Rarity 2 to 5 selects its own state; every other value, including 0, 1, negatives
            // and anything above 5, falls back to 1_rarity.
            switch (rareness)
            {
                case 2:
                    Rarity_2Rarity();
                    break;
                case 3:
                    Rarity_3Rarity();
                    break;
                case 4:
                    Rarity_4Rarity();
                    break;
                case 5:
                    Rarity_5Rarity();
                    break;
                default:
                    Rarity_1Rarity();
                    break;
            }
            _boxCount.TextRenderer.Text = count.ToString();
            _totalCount.TextRenderer.Text = totalCount.ToString();

            if(!string.IsNullOrWhiteSpace(boxName))
                _boxName.TextRenderer.Text = boxName.ToUpper();
        }

        public void SetHyperPowerState()
        {
            TooltipContentStates_HyperPower();
            _hoursTxt.TextRenderer.Text = HpHoursValue.ToString();
            _daysTxt.TextRenderer.Text = HpDaysValue.ToString();
        }

        public void SetStatusPointState(int statusPoints)
        {
            TooltipContentStates_StatusPoints();
            _count.TextRenderer.Text = statusPoints.ToString();
        }


        /// <summary>
        /// duration is read in seconds: it is divided by 3600 with long division, so 9000 shows "2"
        /// and anything under 3600 shows "0". The multiplier is scaled to a percentage with
        /// invariant culture, so 0.25 shows "25" and a fractional result keeps a dot as decimal
        /// separator.
        /// </summary>
        public void SetVaultState(long duration, double couponMultiplier)
        {
            TooltipContentStates_Vault();

            var hours = duration / SecondsPerHour;
            _vaultHoursTxt.TextRenderer.Text = hours.ToString();
            _couponTxt.TextRenderer.Text = (couponMultiplier * PercentMultiplier).ToString(CultureInfo.InvariantCulture);
        }

        public void SetExtraPicksState(int amount)
        {
            TooltipContentStates_ExtraPicks();
            _extraPicksTotalCount.TextRenderer.Text = amount.ToCommaSeparatedString();
        }

        public void SetExtraKeysState(int amount)
        {
            TooltipContentStates_ExtraKeys();
            _extraKeysTotalCount.TextRenderer.Text = amount.ToCommaSeparatedString();
        }

        public void SetScapesBoxState(int leavesMinValue)
        {
            TooltipContentStates_ScapeBox();
            _scapeBoxMinValue.TextLineRenderer.Text = leavesMinValue.ToCommaSeparatedString();
        }

        public void SetCraftingJokerBoxState(int quantity)
        {
            TooltipContentStates_CraftingJokerBox();
            _pick_amount.TextRenderer.Text = quantity.ToCommaSeparatedString();
        }

        public void SetSkipMissionCardState(int amount)
        {
            TooltipContentStates_SkipMissionCard();
            _count.TextRenderer.Text = amount.ToCommaSeparatedString();
        }

        public void SetLuckyScratchMultiplier(double multiplier)
        {
            TooltipContentStates_LuckyScratch();
            _luckyScratchMultiplier.TextRenderer.Text = multiplier.ToString();
        }

        public void SetBarState(string type, long amount)
        {
            TooltipContentStates_Bar();
            // The suffix is singular only for exactly 1, so 0 and 2 both read "Crowns"; the type
            // argument is not used.
            _barCount.TextRenderer.Text = amount.ToShortNotation() + " Crown" + (amount == 1 ? "" : "s");
        }


        public void SetPromotionWheelState(ZALVETIA.Common.UI.Model.PromotionWheel.IPromotionWheelBenefitLabel label)
        {
            TooltipContentStates_PromotionWheel();

            _machine_title.TextRenderer.Text = label.Title;
            _machine_text.TextRenderer.Text = label.Text;
        }

        public void SetTreatPointsState()
        {
            TooltipContentStates_TreatPoints();
        }
        
        /// <summary>
        /// Shows the duration as total hours, including fractions, e.g. 90 minutes gives "1.5",
        /// formatted with the current culture.
        /// </summary>
        public void SetExpressSuperBonusState(TimeSpan duration)
        {
            TooltipContentStates_ExpressSuperBonus();
            _expressSuperBonusTxt.TextRenderer.Text = duration.TotalHours.ToString();
        }

        public void SetGoldenWheelState()
        {
            TooltipContentStates_GoldenWheel();
        }

        /// <summary>
        /// Does not switch the content layout, so the ExternalBonusGame state must be set
        /// separately. Fewer than three entries leave all three text nodes unchanged; entries past
        /// the third are ignored.
        /// </summary>
        public void SetExternalBonusGameText(IList<string> text)
        {
            if (text.Count < 3)
            {
                return;
            }

            _externalBonusGame_title.TextRenderer.Text = text[0];
            _externalBonusGame_line1.TextLineRenderer.Text = text[1];
            _externalBonusGame_line2.TextRenderer.Text = text[2];
        }

        /// <summary>
        /// Shows the whole duration as minutes, e.g. two hours gives "120"; the title and first
        /// line keep their scene text.
        /// </summary>
        public void SetPetWashMeState(TimeSpan duration)
        {
            TooltipContentStates_WashMe();
            _washMe_line2.TextRenderer.Text = duration.TotalMinutes.ToString();
        }

        #region FSM transition functions

        /// <summary>
        /// Each transition function below sends one fixed event to one state machine and can be
        /// called directly to change a layout without touching any text.
        /// </summary>
        public void TooltipContentStates_Chest()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.Chest);
        }
        public void TooltipContentStates_Mgap()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.Mgap);
        }
        public void TooltipContentStates_StatusPoints()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.StatusPoints);
        }
        public void TooltipContentStates_HyperPower()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.HyperPower);
        }
        public void TooltipContentStates_Vault()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.Vault);
        }
        public void TooltipContentStates_TripleXp()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.TripleXp);
        }
        public void TooltipContentStates_QuadXp()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.QuadXp);
        }
        public void TooltipContentStates_DoubleFriendsGift()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.DoubleFriendsGift);
        }
        public void TooltipContentStates_MegaBonus()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.MegaBonus);
        }
        public void TooltipContentStates_Ticket()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.Ticket);
        }
        public void TooltipContentStates_ExtraPicks()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.ExtraPicks);
        }
        public void TooltipContentStates_SkipMissionCard()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.SkipMissionCard);
        }
        public void TooltipContentStates_LuckyScratch()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.LuckyScratch);
        }
        public void TooltipContentStates_ExtraKeys()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.ExtraKeys);
        }
        public void TooltipContentStates_JokerChest()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.JokerChest);
        }
        public void TooltipContentStates_StampCard()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.StampCard);
        }
        public void TooltipContentStates_GoldJokerChest()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.GoldJokerChest);
        }
        public void TooltipContentStates_Box()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.Box);
        }
        public void TooltipContentStates_Bar()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.Bar);
        }
        public void TooltipContentStates_TreatPoints()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.TreatPoints);
        }
        public void TooltipContentStates_CraftingJokerBox()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.CraftingJokerBox);
        }
        public void TooltipContentStates_ExpressSuperBonus()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.ExpressSuperBonus);
        }
        public void TooltipContentStates_PromotionWheel()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.PromotionWheel);
        }
        public void TooltipContentStates_ExternalBonusGame()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.ExternalBonusGame);
        }
        public void TooltipContentStates_WashMe()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.WashMe);
        }
        public void TooltipContentStates_ScapeBox()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.ScapeBox);
        }
        public void TooltipContentStates_LantavexMax()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.LantavexMax);
        }
        public void TooltipContentStates_GoldenWheel()
        {
            _tooltipContentStates.StateMachine.SendEvent(States.GoldenWheel);
        }

        public void StarsStatesContainer_OneItem()
        {
            _starsStatesContainer.StateMachine.SendEvent(States.OneItem);
        }
        public void StarsStatesContainer_TwoItems()
        {
            _starsStatesContainer.StateMachine.SendEvent(States.TwoItems);
        }

        public void Stars_1Stars()
        {
            _stars.StateMachine.SendEvent(States.N1Stars);
        }
        public void Stars_2Stars()
        {
            _stars.StateMachine.SendEvent(States.N2Stars);
        }
        public void Stars_3Stars()
        {
            _stars.StateMachine.SendEvent(States.N3Stars);
        }
        public void Stars_4Stars()
        {
            _stars.StateMachine.SendEvent(States.N4Stars);
        }
        public void Stars_5Stars()
        {
            _stars.StateMachine.SendEvent(States.N5Stars);
        }

        public void Rarity_1Rarity()
        {
            _rarity.StateMachine.SendEvent(States.N1Rarity);
        }
        public void Rarity_2Rarity()
        {
            _rarity.StateMachine.SendEvent(States.N2Rarity);
        }
        public void Rarity_3Rarity()
        {
            _rarity.StateMachine.SendEvent(States.N3Rarity);
        }
        public void Rarity_4Rarity()
        {
            _rarity.StateMachine.SendEvent(States.N4Rarity);
        }
        public void Rarity_5Rarity()
        {
            _rarity.StateMachine.SendEvent(States.N5Rarity);
        }

        #endregion

        /// <summary>
        /// Content lookups run under _tooltipContentStates, so it must be resolved first; _stars is
        /// looked up under _starsStatesContainer and so must follow it. The base call runs after
        /// every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _tooltipContentStates = _sceneObject.FindById<ControlNode>("tooltipContentStates");
            _starsStatesContainer = _tooltipContentStates.FindById<ControlNode>("starsStatesContainer");
            _count = _tooltipContentStates.FindById<BitmapTextNode>("count");
            _totalCount = _tooltipContentStates.FindById<BitmapTextNode>("totalCount");
            _iconHolder = _tooltipContentStates.FindById<ContainerNode>("iconHolder");
            _chestName = _tooltipContentStates.FindById<BitmapTextNode>("chestName");
            _daysTxt = _tooltipContentStates.FindById<BitmapTextNode>("daysTxt");
            _hoursTxt = _tooltipContentStates.FindById<BitmapTextNode>("hoursTxt");
            _vaultHoursTxt = _tooltipContentStates.FindById<BitmapTextNode>("vaultHoursTxt");
            _couponTxt = _tooltipContentStates.FindById<BitmapTextNode>("couponTxt");
            _extraPicksTotalCount = _tooltipContentStates.FindById<BitmapTextNode>("ExtraPicksTotalCount");
            _extraPicksName = _tooltipContentStates.FindById<BitmapTextNode>("ExtraPicksName");
            _luckyScratchMultiplier = _tooltipContentStates.FindById<BitmapTextNode>("luckyScratchMultiplier");
            _extraKeysTotalCount = _tooltipContentStates.FindById<BitmapTextNode>("ExtraKeysTotalCount");
            _boxCount = _tooltipContentStates.FindById<BitmapTextNode>("boxCount");
            _rarity = _tooltipContentStates.FindById<ControlNode>("rarity");
            _boxName = _tooltipContentStates.FindById<BitmapTextNode>("boxName");
            _barCount = _tooltipContentStates.FindById<BitmapTextNode>("barCount");
            _pick_amount = _tooltipContentStates.FindById<BitmapTextNode>("pick_amount");
            _expressSuperBonusTxt = _tooltipContentStates.FindById<BitmapTextNode>("ExpressSuperBonusTxt");
            _machine_text = _tooltipContentStates.FindById<MultilineBitmapTextNode>("machine_text");
            _machine_title = _tooltipContentStates.FindById<BitmapTextNode>("machine_title");
            _externalBonusGame_line2 = _tooltipContentStates.FindById<BitmapTextNode>("externalBonusGame_line2");
            _externalBonusGame_line1 = _tooltipContentStates.FindById<BitmapTextNode>("externalBonusGame_line1");
            _externalBonusGame_title = _tooltipContentStates.FindById<BitmapTextNode>("externalBonusGame_title");
            _washMe_line2 = _tooltipContentStates.FindById<BitmapTextNode>("washMe_line2");
            _washMe_line1 = _tooltipContentStates.FindById<BitmapTextNode>("washMe_line1");
            _washMe_title = _tooltipContentStates.FindById<BitmapTextNode>("washMe_title");
            _scapeBoxMinValue = _tooltipContentStates.FindById<BitmapTextNode>("scapeBoxMinValue");
            _scapeBox = _tooltipContentStates.FindById<BitmapTextNode>("scapeBox");
            _boxDescription = _tooltipContentStates.FindById<BitmapTextNode>("boxDescription");
            _stars = _starsStatesContainer.FindById<ControlNode>("stars");
            base.InitializeComponents();
        }
    }
}
