/*
 * Builds one payment-page benefit icon from a scene resource and fills it in. InitializeComponents
 * resolves a nested tree of nodes into fields, and every other method works through those fields.
 * Four string-driven state machines split the visuals: the icons machine picks which benefit art
 * shows, a stars machine and a rarity machine label chest and box tiers, and a bubble machine
 * sizes the amount tip. A typical use is a state call, through SetIconState or a dedicated method,
 * followed by a Set...Icon call. That call writes text, attaches the supplied control to the icon
 * holder and, in most cases, copies the icons container's size onto the root.
 */
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Scene.V3.Widgets.Graph;
using Slots.Common.Navigation;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;
using Color = Monosyne.Color;
using Monosyne.Events;
using Monosyne.Ext;
using Slots.Common.Model.Player;
using Monosyne.Components.Animation;
using Monosyne.Utils;
using ZALVETIA.Common.UserInterface.Popups.Buy;
using ZALVETIA.Common.UserInterface.QuestScene.Widgets.QuestMissions.Specific.Instances.Benefits;
using ZALVETIA.Common.UserInterface.QuestScene.Widgets.QuestMissions.Specific.Instances.Benefits.PetStore;
using ZALVETIA.Common.UserInterface.QuestScene.Widgets.QuestMissions.Specific.Instances.Benefits.DiscoverCrafting;
using ZALVETIA.Common.UserInterface.WashMe;
using ZALVETIA.Common.UserInterface.QuestScene.Widgets.QuestMissions.Specific.Instances.Benefits.Scape;
using ZALVETIA.Common.UserInterface.QuestScene.Widgets.QuestRewardClaim.Actions.Instances.ExpressSuperBonus;
using ZALVETIA.Common.UserInterface.SuperBonus;
using Slots.Common.Utils;
using Slots.Common.Notifications.Widgets;
using ZALVETIA.Common.Model.Player;
using ZALVETIA.Common.Model.Utils;
using Slots.Common.Lobby.Model;
using Slots.Common.Content;
using Slots.Common.Gui.Coins;
using Slots.Common.Lobby;
using ZALVETIA.Common.UserInterface.QuestScene.Model;
using Slots.Common.UI;
using Slots.Common.Scene.Resources.Widgets.Popup;
using ZALVETIA.Common.Model.Resources;
using Slots.Common.UI.Resources.Widgets.Popup;
using Slots.Common.Extensions;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.Popups.Buy.Coins
{
    /// <summary>
    /// Marks the control as not unique; 18 is passed to the attribute unchanged.
    /// </summary>
    [NotUniquePerMoment(18)]
    [SceneResource("Popups/PaymentPage/icon.object")]
    public class PaymentPageBenefitIconControl : UiControl
    {
        #region Nodes

        /// <summary>
        /// Every lookup starts here, and every IconsStates_ method sends to this node's state
        /// machine. The benefit art shown is chosen by the events it receives.
        /// </summary>
        protected ControlNode _iconsStates;
        /// <summary>
        /// SetRootSize copies this container's size onto the root, and most text nodes are found
        /// beneath it.
        /// </summary>
        protected ContainerNode _icons;
        /// <summary>
        /// Every control passed to a setter is added here. Nothing in this control removes
        /// children, so repeated setter calls on one instance keep adding more.
        /// </summary>
        protected ContainerNode _iconHolder;
        protected BitmapTextNode _txt;
        /// <summary>
        /// Holds the stars machine, and its child _minValue is the chest item count label.
        /// </summary>
        protected ControlNode _statesTxt1;
        protected BitmapTextNode _ticketValueTxt;
        /// <summary>
        /// Used only as the parent for finding _scapeBoxMinValue.
        /// </summary>
        protected ContainerNode _purchaseTxt;
        protected BitmapTextNode _ticketAmount;
        protected BitmapTextNode _extraPicksAmount;
        protected BitmapTextNode _skipMissionCardAmount;
        protected BitmapTextNode _extraKeysAmount;
        /// <summary>
        /// Holds the rarity machine for craft boxes, and its child _minValueBox shows the per-box
        /// count.
        /// </summary>
        protected ControlNode _statesTxtBox;
        /// <summary>
        /// Holds the bubble size machine, and its child _amountBubble shows the total count for
        /// craft boxes.
        /// </summary>
        protected ControlNode _amountBubbleStates;
        /// <summary>
        /// Written only by SetBarIconState, with the amount in short notation.
        /// </summary>
        protected BitmapTextNode _bar_txt;
        /// <summary>
        /// Written only by SetTreatPointsIconState, again in short notation.
        /// </summary>
        protected BitmapTextNode _treats_txt;
        protected BitmapTextNode _minValue;
        protected BitmapTextNode _scapeBoxMinValue;
        protected BitmapTextNode _minValueBox;
        protected BitmapTextNode _amountBubble;

        #endregion

        #region Initialization

        /// <summary>
        /// Each constant is the literal event name sent to a scene state machine, so spelling, case
        /// and any trailing space must match the scene resource exactly.
        /// </summary>
        public static class States
        {
            #region Constants

            /// <summary>
            /// Reached from SetIconState through BenefitIconType.Default and from SetXpIconState
            /// for any multiplier other than 3 or 4.
            /// </summary>
            public const string Empty = "empty";
            public const string EmptyChest = "emptyChest";
            public const string StatusPoints = "status_points";
            public const string HyperPower = "hyper_power";
            public const string Mgap = "mgap";
            public const string Vault = "vault";
            public const string Chest = "chest";
            /// <summary>
            /// The two XP states are reached only through SetXpIconState or by calling their
            /// IconsStates_ methods directly, because SetIconState has no XP case.
            /// </summary>
            public const string TripleXp = "triple_xp";
            public const string QuadXp = "quad_xp";
            /// <summary>
            /// This value ends with a trailing space, and the event name has to match the scene
            /// state exactly, space included.
            /// </summary>
            public const string DoubleFriendsGift = "double_friends_gift ";
            public const string MegaBonus = "mega_bonus";
            /// <summary>
            /// No SetIconState case and no setter sends either ticket state, so callers reach them
            /// only through IconsStates_TicketsEmpty or IconsStates_Ticket. SetTicketsPackageIcon
            /// writes only text and the child.
            /// </summary>
            public const string TicketsEmpty = "tickets_empty";
            public const string Ticket = "ticket";
            public const string ExtraPicks = "extra_picks";
            public const string SkipMissionCard = "skip_mission_card";
            public const string LuckyScratch = "lucky_scratch";
            public const string ExtraKeys = "extra_keys";
            public const string JokerChest = "jokerChest";
            public const string StampCard = "stamp_card";
            public const string GoldJokerChest = "goldJokerChest";
            public const string Box = "box";
            /// <summary>
            /// Sent only by SetBarIconState or IconsStates_Bar.
            /// </summary>
            public const string Bar = "bar";
            public const string Extra = "extra";
            /// <summary>
            /// Sent only by SetTreatPointsIconState or IconsStates_TreatPoints.
            /// </summary>
            public const string TreatPoints = "treatPoints";
            /// <summary>
            /// Also ends with a trailing space that must match the scene state name.
            /// </summary>
            public const string CraftingJokerBox = "CraftingJokerBox ";
            public const string ExpressSuperBonus = "ExpressSuperBonus";
            public const string ExternalBonusGame = "ExternalBonusGame";
            public const string WashMe = "washMe";
            public const string ScapeBox = "scapeBox";
            public const string GoldenWheel = "goldenWheel";

            /// <summary>
            /// Default is shared by both the stars machine and the rarity machine.
            /// </summary>
            public const string Default = "default";
            /// <summary>
            /// These names equal the strings SetChestIcon builds, so rareness 1 to 5 lines up with
            /// N1stars to N5stars.
            /// </summary>
            public const string N1stars = "1stars";
            public const string N2stars = "2stars";
            public const string N3stars = "3stars";
            public const string N4stars = "4stars";
            public const string N5stars = "5stars";

            /// <summary>
            /// These names equal the strings SetCraftBoxIcon builds, so rareness 1 to 5 lines up
            /// with N1rarity to N5rarity.
            /// </summary>
            public const string N1rarity = "1rarity";
            public const string N2rarity = "2rarity";
            public const string N3rarity = "3rarity";
            public const string N4rarity = "4rarity";
            public const string N5rarity = "5rarity";

            /// <summary>
            /// Bubble sizes, sent directly by the AmountBubbleStates_ methods.
            /// </summary>
            public const string Hide = "hide";
            public const string Little = "little";
            public const string Medium = "medium";
            public const string Long = "long";

            #endregion
        }

        /// <summary>
        /// Only passes the root to the base. Node fields stay unset until InitializeComponents
        /// runs.
        /// </summary>
        public PaymentPageBenefitIconControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Only switches the visual state. Any count text and the icon child are set by the
        /// matching Set...Icon method. Enum values not listed here, such as Bar or TreatPoints,
        /// leave the state unchanged, and those have their own setters.
        /// </summary>
        public void SetIconState(BenefitIconType iconType)
        {
            // Each case forwards to exactly one IconsStates_ method, so the whole effect is a
            // single event on the icons machine. For example, StampCard sends "stamp_card".
            switch (iconType)
            {
                case BenefitIconType.Mgap:
                    IconsStates_Mgap();
                    break;
                case BenefitIconType.LuckyScratch:
                    IconsStates_LuckyScratch();
                    break;
                case BenefitIconType.Chest:
                    IconsStates_Chest();
                    break;
                case BenefitIconType.SkipMissionCard:
                    IconsStates_SkipMissionCard();
                    break;
                case BenefitIconType.Vault:
                    IconsStates_Vault();
                    break;
                case BenefitIconType.HyperPower:
                    IconsStates_HyperPower();
                    break;
                case BenefitIconType.StatusPoints:
                    IconsStates_StatusPoints();
                    break;
                // Default maps to "empty" and DefaultChest to "emptyChest", which are the
                // placeholders for benefits with no specific art.
                case BenefitIconType.Default:
                    IconsStates_Empty();
                    break;
                case BenefitIconType.DefaultChest:
                    IconsStates_EmptyChest();
                    break;
                case BenefitIconType.MegaBonus:
                    IconsStates_MegaBonus();
                    break;
                // DoubleCoinsGift maps to the friends-gift state, whose event name is
                // DoubleFriendsGift.
                case BenefitIconType.DoubleCoinsGift:
                    IconsStates_DoubleFriendsGift();
                    break;
                case BenefitIconType.JokerChest:
                    IconsStates_JokerChest();
                    break;
                case BenefitIconType.GoldenJokerChest:
                    IconsStates_GoldJokerChest();
                    break;
                case BenefitIconType.StampCard:
                    IconsStates_StampCard();
                    break;
                case BenefitIconType.CraftingBox:
                // Crafting boxes and default boxes share one visual state.
                case BenefitIconType.DefaultBox:
                    IconsStates_Box();
                    break;
                case BenefitIconType.ExtraFeatures:
                    IconsStates_Extra();
                    break;
                case BenefitIconType.CraftingJokerBox:
                    IconsStates_CraftingJokerBox();
                    break;
                case BenefitIconType.PromotionWheel:
                    // The promotion wheel reuses the Extra state and has no state of its own.
                    IconsStates_Extra();
                    break;
                case BenefitIconType.ExpressSuperBonus:
                    IconsStates_ExpressSuperBonus();
                    break;
                // SetExternalBonusGameIcon sends this same event itself, so calling both methods
                // sends it twice.
                case BenefitIconType.ExternalBonusGame:
                    IconsStates_ExternalBonusGame();
                    break;
                // PetWashMe sends "washMe".
                case BenefitIconType.PetWashMe:
                    IconsStates_WashMe();
                    break;
                // SetScapesBoxBoxIcon never switches the state, so this case is how the scape box
                // art gets selected.
                case BenefitIconType.PalaceScapesBox:
                    IconsStates_ScapeBox();
                    break;
                case BenefitIconType.GoldenWheel:
                    IconsStates_GoldenWheel();
                    break;
            }
        }

        /// <summary>
        /// Only multipliers 3 and 4 have their own art. Any other value falls back to the empty
        /// state instead of leaving a stale one.
        /// </summary>
        public void SetXpIconState(int multiplier)
        {
            // A multiplier of 3 sends "triple_xp" and 4 sends "quad_xp". Values such as 2 or 5
            // reach the default branch.
            switch (multiplier)
            {
                case 3:
                    IconsStates_TripleXp();
                    break;
                case 4:
                    IconsStates_QuadXp();
                    break;
                default:
                    IconsStates_Empty();
                    break;
            }
        }

        /// <summary>
        /// The maze variant shows keys in place of picks, and each has a matching amount setter:
        /// SetExtraKeysIcon or SetExtraPicksIcon.
        /// </summary>
        public void SetExtraPicksIconState(bool isMazeEnabled)
        {
            // The flag only chooses the state. Writing the amount is left to the matching setter.
            if (isMazeEnabled)
            {
                IconsStates_ExtraKeys();
            }
            else
            {
                IconsStates_ExtraPicks();
            }
        }

        /// <summary>
        /// Unlike most setters here, this one neither switches the state nor resizes the root.
        /// Callers do those separately if they need them.
        /// </summary>
        public void SetScapesBoxBoxIcon(int minValue, UiControl benefitUiControl)
        {
            // Writes to the label under _purchaseTxt, not to the chest label _minValue, so chest
            // and scape box minimums stay separate.
            _scapeBoxMinValue.TextRenderer.Text = minValue.ToCommaSeparatedString();
            _iconHolder.AddChild(benefitUiControl);
        }

        /// <summary>
        /// type is not read, so every bar looks the same. The amount is shortened, with the exact
        /// form coming from ToShortNotation.
        /// </summary>
        public void SetBarIconState(string type, long amount)
        {
            IconsStates_Bar();
            _bar_txt.TextRenderer.Text = amount.ToShortNotation();
        }

        /// <summary>
        /// Same shape as SetBarIconState: a state switch plus a shortened amount. It neither
        /// attaches a child nor resizes the root.
        /// </summary>
        public void SetTreatPointsIconState(long amount)
        {
            IconsStates_TreatPoints();
            _treats_txt.TextRenderer.Text = amount.ToShortNotation();
        }

        /// <summary>
        /// Copies the size of the visible icons container to the root so layout around this control
        /// allocates the right space. It must run after the icon child has been added.
        /// </summary>
        private void SetRootSize()
        {
            // Width and height are copied as they stand at call time. A later change to _icons is
            // not reflected on the root until this runs again.
            BoundingRect.Width = _icons.BoundingRect.Width;
            BoundingRect.Height = _icons.BoundingRect.Height;
        }

        /// <summary>
        /// Generic path for benefits with no count text. It attaches the control and resizes, and
        /// leaves the state choice to the caller.
        /// </summary>
        public void SetCommonIcon(UiControl iconUiControl)
        {
            _iconHolder.AddChild(iconUiControl);
            SetRootSize();
        }

        /// <summary>
        /// chestType is not read. Rareness becomes the event "{n}stars", so 3 sends "3stars" and
        /// only 1 to 5 match a defined state. Other values send a name with no matching state.
        /// </summary>
        public void SetChestIcon(int chestType, int chestRareness, int chestItemsCount, UiControl uiControl)
        {
            // Plain ToString is used here, so the count has no digit grouping, unlike the status
            // points and picks setters.
            _minValue.TextRenderer.Text = chestItemsCount.ToString();
            // The stars name is wrapped in a ParamEvent<string>, while the StatesTxt1_ methods
            // send plain strings with the same names. Rareness 0 or 6 builds "0stars" or "6stars",
            // which no constant defines.
            _statesTxt1.StateMachine.SendEvent(new ParamEvent<string>($"{chestRareness}stars"));
            _iconHolder.AddChild(uiControl);

            SetRootSize();
        }

        /// <summary>
        /// Rareness becomes "{n}rarity", so 2 sends "2rarity", with 1 to 5 defined. The bubble
        /// shows the total count, while the label shows the per-box count.
        /// </summary>
        public void SetCraftBoxIcon(int boxRareness, int boxItemsCount, int boxItemsTotalCount, UiControl uiControl)
        {
            // With boxRareness 4, boxItemsCount 2 and boxItemsTotalCount 10, this label reads "2",
            // the rarity machine gets "4rarity" and the bubble is driven by 10.
            _minValueBox.TextRenderer.Text = boxItemsCount.ToString();
            _statesTxtBox.StateMachine.SendEvent(new ParamEvent<string>($"{boxRareness}rarity"));

            // The bubble's size state and its text are both driven by the total through the shared
            // tip helper.
            UIUtils.SetTipCount(_amountBubbleStates, _amountBubble, boxItemsTotalCount, true);

            // The child is attached after both text updates, and resizing follows, so the new
            // child is inside _icons when its bounds are copied.
            _iconHolder.AddChild(uiControl);

            SetRootSize();
        }

        public void SetSkipMissionCardIcon(int amount, UiControl uiControl)
        {
            // The amount is shown with plain ToString, without grouping.
            _skipMissionCardAmount.TextRenderer.Text = amount.ToString();
            _iconHolder.AddChild(uiControl);
            SetRootSize();
        }

        public void SetStatusPointsIcon(int statusPoints, UiControl uiControl)
        {
            // A plus sign and a space are prepended to the grouped number. The grouping format
            // comes from ToCommaSeparatedString.
            _txt.TextRenderer.Text = "+ " + statusPoints.ToCommaSeparatedString();
            _iconHolder.AddChild(uiControl);
            SetRootSize();
        }

        /// <summary>
        /// The count is shown in full, while the ticket value is shortened.
        /// </summary>
        public void SetTicketsPackageIcon(long amount, long value, UiControl uiControl)
        {
            // With amount 5 and value 250000, the count reads "5", and the value is passed through
            // ToShortNotation.
            _ticketAmount.TextRenderer.Text = amount.ToString();
            _ticketValueTxt.TextRenderer.Text = value.ToShortNotation();
            _iconHolder.AddChild(uiControl);
            SetRootSize();
        }

        /// <summary>
        /// The control is attached only for multipliers 3 and 4. For any other value nothing is
        /// added, but the root is still resized.
        /// </summary>
        public void SetXpMultiplierIcon(int multiplier, UiControl uiControl)
        {
            // Both cases do the same thing. The 3 or 4 art difference comes from SetXpIconState,
            // and this method only attaches the control.
            switch (multiplier)
            {
                case 3:
                    _iconHolder.AddChild(uiControl);
                    break;
                case 4:
                    _iconHolder.AddChild(uiControl);
                    break;
            }
            // Runs even when nothing was added, so for other multipliers the root still takes the
            // current size of _icons.
            SetRootSize();
        }

        public void SetExtraPicksIcon(int amount, UiControl uiControl)
        {
            // Pairs with SetExtraPicksIconState(false), and the amount is grouped with commas.
            _extraPicksAmount.TextRenderer.Text = amount.ToCommaSeparatedString();
            _iconHolder.AddChild(uiControl);
            SetRootSize();
        }

        public void SetExtraKeysIcon(int amount, UiControl uiControl)
        {
            // Mirrors SetExtraPicksIcon but writes to the keys label. It pairs with
            // SetExtraPicksIconState(true).
            _extraKeysAmount.TextRenderer.Text = amount.ToCommaSeparatedString();
            _iconHolder.AddChild(uiControl);
            SetRootSize();
        }

        /// <summary>
        /// Sets the state itself, unlike most setters, but does not resize the root.
        /// </summary>
        public void SetExternalBonusGameIcon(UiControl uiControl)
        {
            // Because the state is sent here, callers need not go through SetIconState first.
            IconsStates_ExternalBonusGame();
            _iconHolder.AddChild(uiControl);
        }

        /// <summary>
        /// Each IconsStates_ method sends exactly one States constant to the icons machine and does
        /// nothing else: no text, no child and no resize.
        /// </summary>
        public void IconsStates_Empty()
        {
            _iconsStates.StateMachine.SendEvent(States.Empty);
        }

        public void IconsStates_EmptyChest()
        {
            _iconsStates.StateMachine.SendEvent(States.EmptyChest);
        }

        public void IconsStates_StatusPoints()
        {
            _iconsStates.StateMachine.SendEvent(States.StatusPoints);
        }

        public void IconsStates_HyperPower()
        {
            _iconsStates.StateMachine.SendEvent(States.HyperPower);
        }

        public void IconsStates_Mgap()
        {
            _iconsStates.StateMachine.SendEvent(States.Mgap);
        }

        public void IconsStates_Vault()
        {
            _iconsStates.StateMachine.SendEvent(States.Vault);
        }

        public void IconsStates_Chest()
        {
            _iconsStates.StateMachine.SendEvent(States.Chest);
        }

        public void IconsStates_TripleXp()
        {
            _iconsStates.StateMachine.SendEvent(States.TripleXp);
        }

        public void IconsStates_QuadXp()
        {
            _iconsStates.StateMachine.SendEvent(States.QuadXp);
        }

        public void IconsStates_DoubleFriendsGift()
        {
            _iconsStates.StateMachine.SendEvent(States.DoubleFriendsGift);
        }

        public void IconsStates_MegaBonus()
        {
            _iconsStates.StateMachine.SendEvent(States.MegaBonus);
        }

        /// <summary>
        /// Neither SetIconState nor any setter calls this, so it runs only when a caller invokes it
        /// directly.
        /// </summary>
        public void IconsStates_TicketsEmpty()
        {
            _iconsStates.StateMachine.SendEvent(States.TicketsEmpty);
        }

        /// <summary>
        /// Like TicketsEmpty, this is reached only by a direct call.
        /// </summary>
        public void IconsStates_Ticket()
        {
            _iconsStates.StateMachine.SendEvent(States.Ticket);
        }

        public void IconsStates_ExtraPicks()
        {
            _iconsStates.StateMachine.SendEvent(States.ExtraPicks);
        }

        public void IconsStates_SkipMissionCard()
        {
            _iconsStates.StateMachine.SendEvent(States.SkipMissionCard);
        }

        public void IconsStates_LuckyScratch()
        {
            _iconsStates.StateMachine.SendEvent(States.LuckyScratch);
        }

        public void IconsStates_ExtraKeys()
        {
            _iconsStates.StateMachine.SendEvent(States.ExtraKeys);
        }

        public void IconsStates_JokerChest()
        {
            _iconsStates.StateMachine.SendEvent(States.JokerChest);
        }

        public void IconsStates_StampCard()
        {
            _iconsStates.StateMachine.SendEvent(States.StampCard);
        }

        public void IconsStates_GoldJokerChest()
        {
            _iconsStates.StateMachine.SendEvent(States.GoldJokerChest);
        }

        public void IconsStates_Box()
        {
            _iconsStates.StateMachine.SendEvent(States.Box);
        }

        /// <summary>
        /// Called from SetBarIconState, and absent from SetIconState.
        /// </summary>
        public void IconsStates_Bar()
        {
            _iconsStates.StateMachine.SendEvent(States.Bar);
        }

        public void IconsStates_Extra()
        {
            _iconsStates.StateMachine.SendEvent(States.Extra);
        }

        /// <summary>
        /// Called from SetTreatPointsIconState, and absent from SetIconState.
        /// </summary>
        public void IconsStates_TreatPoints()
        {
            _iconsStates.StateMachine.SendEvent(States.TreatPoints);
        }

        public void IconsStates_CraftingJokerBox()
        {
            _iconsStates.StateMachine.SendEvent(States.CraftingJokerBox);
        }

        public void IconsStates_ExpressSuperBonus()
        {
            _iconsStates.StateMachine.SendEvent(States.ExpressSuperBonus);
        }

        public void IconsStates_ExternalBonusGame()
        {
            _iconsStates.StateMachine.SendEvent(States.ExternalBonusGame);
        }

        public void IconsStates_WashMe()
        {
            _iconsStates.StateMachine.SendEvent(States.WashMe);
        }

        public void IconsStates_ScapeBox()
        {
            _iconsStates.StateMachine.SendEvent(States.ScapeBox);
        }

        public void IconsStates_GoldenWheel()
        {
            _iconsStates.StateMachine.SendEvent(States.GoldenWheel);
        }

        /// <summary>
        /// The StatesTxt1_ methods send plain string events to the stars machine. SetChestIcon
        /// builds the same names from an integer instead.
        /// </summary>
        public void StatesTxt1_Default()
        {
            _statesTxt1.StateMachine.SendEvent(States.Default);
        }

        public void StatesTxt1_1stars()
        {
            _statesTxt1.StateMachine.SendEvent(States.N1stars);
        }

        public void StatesTxt1_2stars()
        {
            _statesTxt1.StateMachine.SendEvent(States.N2stars);
        }

        public void StatesTxt1_3stars()
        {
            _statesTxt1.StateMachine.SendEvent(States.N3stars);
        }

        public void StatesTxt1_4stars()
        {
            _statesTxt1.StateMachine.SendEvent(States.N4stars);
        }

        public void StatesTxt1_5stars()
        {
            _statesTxt1.StateMachine.SendEvent(States.N5stars);
        }

        /// <summary>
        /// The rarity machine's counterpart to the stars methods, used by craft boxes. Default is
        /// the same string the stars machine uses.
        /// </summary>
        public void StatesTxtBox_Default()
        {
            _statesTxtBox.StateMachine.SendEvent(States.Default);
        }

        public void StatesTxtBox_1rarity()
        {
            _statesTxtBox.StateMachine.SendEvent(States.N1rarity);
        }

        public void StatesTxtBox_2rarity()
        {
            _statesTxtBox.StateMachine.SendEvent(States.N2rarity);
        }

        public void StatesTxtBox_3rarity()
        {
            _statesTxtBox.StateMachine.SendEvent(States.N3rarity);
        }

        public void StatesTxtBox_4rarity()
        {
            _statesTxtBox.StateMachine.SendEvent(States.N4rarity);
        }

        public void StatesTxtBox_5rarity()
        {
            _statesTxtBox.StateMachine.SendEvent(States.N5rarity);
        }

        /// <summary>
        /// Direct bubble-size setters on the machine that SetCraftBoxIcon passes to
        /// UIUtils.SetTipCount.
        /// </summary>
        public void AmountBubbleStates_Hide()
        {
            _amountBubbleStates.StateMachine.SendEvent(States.Hide);
        }

        public void AmountBubbleStates_Little()
        {
            _amountBubbleStates.StateMachine.SendEvent(States.Little);
        }

        public void AmountBubbleStates_Medium()
        {
            _amountBubbleStates.StateMachine.SendEvent(States.Medium);
        }

        public void AmountBubbleStates_Long()
        {
            _amountBubbleStates.StateMachine.SendEvent(States.Long);
        }

        /// <summary>
        /// Lookups are nested, so a parent must resolve before its children. Ids are
        /// case-sensitive, as ExtraPicksAmount and ExtraKeysAmount show.
        /// </summary>
        protected override void InitializeComponents()
        {
            // Every other field is reached through this node, so the ids in the scene resource fix
            // the shape of the whole lookup chain.
            _iconsStates = _sceneObject.FindById<ControlNode>("IconsStates");
            _icons = _iconsStates.FindById<ContainerNode>("icons");
            _iconHolder = _icons.FindById<ContainerNode>("iconHolder");
            _txt = _icons.FindById<BitmapTextNode>("txt");
            _statesTxt1 = _icons.FindById<ControlNode>("statesTxt1");
            _ticketValueTxt = _icons.FindById<BitmapTextNode>("ticketValueTxt");
            _purchaseTxt = _icons.FindById<ContainerNode>("purchaseTxt");
            _ticketAmount = _icons.FindById<BitmapTextNode>("ticketAmount");
            _extraPicksAmount = _icons.FindById<BitmapTextNode>("ExtraPicksAmount");
            _skipMissionCardAmount = _icons.FindById<BitmapTextNode>("skipMissionCardAmount");
            _extraKeysAmount = _icons.FindById<BitmapTextNode>("ExtraKeysAmount");
            _statesTxtBox = _icons.FindById<ControlNode>("statesTxtBox");
            _amountBubbleStates = _icons.FindById<ControlNode>("amountBubbleStates");
            _bar_txt = _icons.FindById<BitmapTextNode>("bar_txt");
            _treats_txt = _icons.FindById<BitmapTextNode>("treats_txt");
            // These four are found under their state or text holders, not under _icons, so the
            // matching parent must already be set above.
            _minValue = _statesTxt1.FindById<BitmapTextNode>("minValue");
            _scapeBoxMinValue = _purchaseTxt.FindById<BitmapTextNode>("scapeBoxMinValue");
            _minValueBox = _statesTxtBox.FindById<BitmapTextNode>("minValueBox");
            _amountBubble = _amountBubbleStates.FindById<BitmapTextNode>("amountBubble");

            // The base runs last, after every field is assigned, so anything it triggers during
            // initialization can already use the nodes.
            base.InitializeComponents();
        }

        #endregion
    }
}
