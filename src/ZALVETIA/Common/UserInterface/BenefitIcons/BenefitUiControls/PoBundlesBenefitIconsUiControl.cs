/*
 * Drives a bundle panel of up to six benefit icons by sending named events to the state machines
 * of nodes found in a scene object. InitializeComponents looks up every node by id and stores it
 * in a field. OnInitialize, which depends on those fields already being set, forwards clicks of
 * the benefits button to TooltipClicked and wraps each slot's nodes in a BenefitIcon, ordered slot
 * 1 to slot 6. RenderBenefits sends the container the icon-count event, lets each benefit state
 * write itself into the icon at the same position, and can hide the title. Every other public
 * method sends one constant event to one node.
 */
using System;
using System.Collections.Generic;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons.Factory;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.BenefitIcons.BenefitUiControls
{
    /// <summary>
    /// The control owns a fixed layout of six icon slots. Each slot has an icon-kind node, a text
    /// node, an amount bubble and a notification, plus a container-wide title node and button. Node
    /// lookups use the ids found in InitializeComponents.
    /// </summary>
    [NotUniquePerMoment(4)]
    [SceneResource("BenefitIcons/BenefitIcons/benefitsIconsBundles.object", SceneAspect.Default)]
    public class PoBundlesBenefitIconsUiControl : UiControl, IBenefitsUiControl
    {
        #region States

        /// <summary>
        /// Event names passed to StateMachine.SendEvent on the nodes below. The values are sent as
        /// they stand, so each one must match the event name the scene's state machine uses,
        /// including its casing. The values mix styles, such as "treatPoints" against
        /// "CraftingJokerBox" and "time_units", so copy them exactly rather than normalising them.
        /// Some names are shared by more than one node: Hide goes both to every amount bubble and
        /// to the purchaseBenefits node.
        /// </summary>
        public static class States
        {
            /// <summary>
            /// Sent only to the icons container. Within this class it is reached only through
            /// BenefitsIconsContainer_HideIcons and never from RenderBenefits.
            /// </summary>
            public const string HideIcons = "hideIcons";
            /// <summary>
            /// Container events that select how many icon slots the layout shows. Each value is the
            /// digit followed by "Icons". SetIconsNumberStateActions orders their senders from 1 to
            /// 6, so that list index i sends the event for i + 1 icons.
            /// </summary>
            public const string N6Icons = "6Icons";
            public const string N5Icons = "5Icons";
            public const string N4Icons = "4Icons";
            public const string N3Icons = "3Icons";
            public const string N2Icons = "2Icons";
            public const string N1Icons = "1Icons";

            /// <summary>
            /// Icon-kind events sent to one slot's IconsStatesN node. Each slot node receives the
            /// same set, so adding a kind means adding a constant here and a sender for each of the
            /// six slots.
            /// </summary>
            public const string StatusPoints = "status_points";
            public const string HyperPower = "hyper_power";
            public const string Chest = "chest";
            public const string Mgap = "mgap";
            public const string Ticket = "ticket";
            public const string BoostMode = "boost_mode";
            public const string TimeUnits = "time_units";
            public const string TimeUnits2 = "time_units_2";
            public const string ExtraPicks = "extra_picks";
            public const string SkipMissionCard = "skip_mission_card";
            public const string ExtraKey = "extra_key";
            public const string Box = "box";
            public const string Bar = "bar";
            public const string TreatPoints = "treatPoints";
            public const string NewExtraPicks = "newExtraPicks";
            public const string PetProgressBoost = "petProgressBoost";
            public const string ExtraWheel = "extraWheel";
            public const string ExtraBombs = "extraBombs";
            public const string MegaBombs = "megaBombs";
            public const string MachineFeatures = "machineFeatures";
            public const string PromotionWheel = "promotionWheel";
            public const string CraftingJokerBox = "CraftingJokerBox";
            public const string ExpressSuperBonus = "ExpressSuperBonus";
            public const string ExternalBonusGame = "ExternalBonusGame";
            public const string DigitDash = "digitDash";
            public const string PetAccessory = "petAccessory";
            public const string WashMe = "washMe";
            public const string ScapeBox = "scapeBox";
            public const string GoldenWheelBonus = "goldenWheelBonus";
            public const string GamePass = "gamePass";
            public const string SnapsBoosters = "snapsBoosters";

            /// <summary>
            /// Size events for a slot's amountBubbleStates node. Hide is also the event that
            /// PurchaseBenefits_Hide sends to the title node.
            /// </summary>
            public const string Hide = "hide";
            public const string Little = "little";
            public const string Medium = "medium";
            public const string Long = "long";

            /// <summary>
            /// Events for a slot's statesTxtN node: a plain text state, star counts from 0 to 5, a
            /// bold text state, and picture states for the boost mode and extra pick.
            /// </summary>
            public const string Txt = "txt";
            public const string N0stars = "0stars";
            public const string N1stars = "1stars";
            public const string N2stars = "2stars";
            public const string N3stars = "3stars";
            public const string N4stars = "4stars";
            public const string N5stars = "5stars";
            public const string TxtBold = "txt_bold";
            public const string BoostModePic = "boostModePic";
            public const string ExtraPick = "extraPick";

            /// <summary>
            /// Rarity events for the same statesTxtN nodes, numbered 1 to 5. Unlike the star
            /// events, there is no 0.
            /// </summary>
            public const string N1rarity = "1rarity";
            public const string N2rarity = "2rarity";
            public const string N3rarity = "3rarity";
            public const string N4rarity = "4rarity";
            public const string N5rarity = "5rarity";

            /// <summary>
            /// Sent only to the purchaseBenefits node, through PurchaseBenefits_Show.
            /// </summary>
            public const string Show = "show";

            /// <summary>
            /// Sent only to the benefits button's own state machine, through Benefitsbutton_Up.
            /// </summary>
            public const string Up = "up";
        }

        #endregion

        #region Nodes

        /// <summary>
        /// The container is found under the scene object. Every other node field is found beneath
        /// it, directly or through one of its children, so it must be set first in
        /// InitializeComponents.
        /// </summary>
        protected ControlNode _benefitsIconsContainer;
        /// <summary>
        /// The six slot nodes. The digit in each field name matches the scene id IconsStates1 to
        /// IconsStates6. In Icons, slot 1 is at index 0 and slot 6 is at index 5.
        /// </summary>
        protected ControlNode _iconsStates6;
        protected ControlNode _iconsStates5;
        protected ControlNode _iconsStates4;
        protected ControlNode _iconsStates3;
        protected ControlNode _iconsStates2;
        protected ControlNode _iconsStates1;
        /// <summary>
        /// The per-slot text nodes, ids statesTxt1 to statesTxt6. Each one is passed to the
        /// BenefitIcon of the same slot number and receives the star, rarity and text events.
        /// </summary>
        protected ControlNode _statesTxt6;
        protected ControlNode _statesTxt5;
        protected ControlNode _statesTxt4;
        protected ControlNode _statesTxt3;
        protected ControlNode _statesTxt2;
        protected ControlNode _statesTxt1;
        /// <summary>
        /// The title node that RenderBenefits hides when withTitle is false. It is looked up under
        /// the icons container.
        /// </summary>
        protected ControlNode _purchaseBenefits;
        /// <summary>
        /// Its Clicked event is forwarded to TooltipClicked in OnInitialize.
        /// </summary>
        protected ButtonNode _benefitsbutton;
        /// <summary>
        /// The iconHolder child of each slot node. Each one is the second argument to that slot's
        /// BenefitIcon.
        /// </summary>
        protected ContainerNode _iconsStates6iconHolder;
        protected ContainerNode _iconsStates5iconHolder;
        protected ContainerNode _iconsStates4iconHolder;
        protected ContainerNode _iconsStates3iconHolder;
        protected ContainerNode _iconsStates2iconHolder;
        protected ContainerNode _iconsStates1iconHolder;
        /// <summary>
        /// The pegasusIconTooltip child of each slot node, looked up in InitializeComponents.
        /// </summary>
        protected ContainerNode _iconsStates6pegasusIconTooltip;
        protected ContainerNode _iconsStates5pegasusIconTooltip;
        protected ContainerNode _iconsStates4pegasusIconTooltip;
        protected ContainerNode _iconsStates3pegasusIconTooltip;
        protected ContainerNode _iconsStates2pegasusIconTooltip;
        protected ContainerNode _iconsStates1pegasusIconTooltip;
        /// <summary>
        /// The notification child of each slot. It is passed to the slot's BenefitIcon, and its
        /// ticketsAmountTxt child is looked up from it.
        /// </summary>
        protected ContainerNode _iconsStates6notification;
        protected ContainerNode _iconsStates5notification;
        protected ContainerNode _iconsStates4notification;
        protected ContainerNode _iconsStates3notification;
        protected ContainerNode _iconsStates2notification;
        protected ContainerNode _iconsStates1notification;
        /// <summary>
        /// The boxIconTooltip child of each slot node, looked up in InitializeComponents.
        /// </summary>
        protected ContainerNode _iconsStates6boxIconTooltip;
        protected ContainerNode _iconsStates5boxIconTooltip;
        protected ContainerNode _iconsStates4boxIconTooltip;
        protected ContainerNode _iconsStates3boxIconTooltip;
        protected ContainerNode _iconsStates2boxIconTooltip;
        protected ContainerNode _iconsStates1boxIconTooltip;
        /// <summary>
        /// The state node of each slot's amount bubble. It is both passed to BenefitIcon and the
        /// target of the Hide, Little, Medium and Long senders.
        /// </summary>
        protected ControlNode _iconsStates6amountBubbleStates;
        protected ControlNode _iconsStates5amountBubbleStates;
        protected ControlNode _iconsStates4amountBubbleStates;
        protected ControlNode _iconsStates3amountBubbleStates;
        protected ControlNode _iconsStates2amountBubbleStates;
        protected ControlNode _iconsStates1amountBubbleStates;
        /// <summary>
        /// The txt child of each statesTxtN node, passed to BenefitIcon as the slot's main text.
        /// </summary>
        protected BitmapTextNode _statesTxt6txt;
        protected BitmapTextNode _statesTxt5txt;
        protected BitmapTextNode _statesTxt4txt;
        protected BitmapTextNode _statesTxt3txt;
        protected BitmapTextNode _statesTxt2txt;
        protected BitmapTextNode _statesTxt1txt;
        /// <summary>
        /// The ticketTxt child of each statesTxtN node, passed to BenefitIcon after the main text.
        /// </summary>
        protected BitmapTextNode _statesTxt6ticketTxt;
        protected BitmapTextNode _statesTxt5ticketTxt;
        protected BitmapTextNode _statesTxt4ticketTxt;
        protected BitmapTextNode _statesTxt3ticketTxt;
        protected BitmapTextNode _statesTxt2ticketTxt;
        protected BitmapTextNode _statesTxt1ticketTxt;
        /// <summary>
        /// The extraPickTxt child of each statesTxtN node, looked up in InitializeComponents.
        /// </summary>
        protected BitmapTextNode _statesTxt6extraPickTxt;
        protected BitmapTextNode _statesTxt5extraPickTxt;
        protected BitmapTextNode _statesTxt4extraPickTxt;
        protected BitmapTextNode _statesTxt3extraPickTxt;
        protected BitmapTextNode _statesTxt2extraPickTxt;
        protected BitmapTextNode _statesTxt1extraPickTxt;
        /// <summary>
        /// A layered text node under each slot's notification, passed to BenefitIcon next to the
        /// notification container.
        /// </summary>
        protected LayeredBitmap2TextNode _iconsStates6notificationticketsAmountTxt;
        protected LayeredBitmap2TextNode _iconsStates5notificationticketsAmountTxt;
        protected LayeredBitmap2TextNode _iconsStates4notificationticketsAmountTxt;
        protected LayeredBitmap2TextNode _iconsStates3notificationticketsAmountTxt;
        protected LayeredBitmap2TextNode _iconsStates2notificationticketsAmountTxt;
        protected LayeredBitmap2TextNode _iconsStates1notificationticketsAmountTxt;
        /// <summary>
        /// The amountBubble text inside each amountBubbleStates node. BenefitIcon receives it just
        /// before its state node.
        /// </summary>
        protected BitmapTextNode _iconsStates6amountBubbleStatesamountBubble;
        protected BitmapTextNode _iconsStates5amountBubbleStatesamountBubble;
        protected BitmapTextNode _iconsStates4amountBubbleStatesamountBubble;
        protected BitmapTextNode _iconsStates3amountBubbleStatesamountBubble;
        protected BitmapTextNode _iconsStates2amountBubbleStatesamountBubble;
        protected BitmapTextNode _iconsStates1amountBubbleStatesamountBubble;

        #endregion

        /// <summary>
        /// Set once in the constructor. The same instance is handed to all six BenefitIcon objects.
        /// </summary>
        private readonly IBenefitIconsUiControlFactory _benefitIconsUiControlFactory;

        /// <summary>
        /// Null until OnInitialize runs. Each position holds the wrapper for the slot one higher,
        /// and RenderBenefits pairs benefits[i] with Icons[i].
        /// </summary>
        public IList<IBenefitIcon> Icons { get; private set; }
        /// <summary>
        /// Raised whenever the benefits button is clicked. The null-conditional invoke means a
        /// click with no subscribers does nothing.
        /// </summary>
        public event Action TooltipClicked;

        /// <summary>
        /// Only passes root to the base class and stores the factory. No node is touched here,
        /// because the node fields are filled later by InitializeComponents.
        /// </summary>
        public PoBundlesBenefitIconsUiControl(AbstractNode root,
            IBenefitIconsUiControlFactory benefitIconsUiControlFactory) : base(root)
        {
            _benefitIconsUiControlFactory = benefitIconsUiControlFactory;
        }

        /// <summary>
        /// Builds the icon wrappers from node fields set by InitializeComponents. If those fields
        /// were still null, each BenefitIcon would receive nulls.
        /// </summary>
        protected override void OnInitialize()
        {
            // The base initialisation runs before the button subscription and the Icons list are
            // created.
            base.OnInitialize();
            // The lambda reads TooltipClicked at click time. Handlers added after initialisation
            // are therefore still called, and an event with no handlers is skipped by the
            // null-conditional.
            _benefitsbutton.Clicked += () => { TooltipClicked?.Invoke(); };
            // The argument order is the same for every slot: state node, icon holder, text node,
            // main text, ticket text, notification amount text, notification container, amount
            // bubble text, amount bubble state node, factory. The list is ordered slot 1 to slot
            // 6, which is what lets RenderBenefits fill slots from the first.
            Icons = new List<IBenefitIcon>
            {
                new BenefitIcon(_iconsStates1,
                    _iconsStates1iconHolder,
                    _statesTxt1,
                    _statesTxt1txt,
                    _statesTxt1ticketTxt,
                    _iconsStates1notificationticketsAmountTxt,
                    _iconsStates1notification,
                    _iconsStates1amountBubbleStatesamountBubble,
                    _iconsStates1amountBubbleStates,
                    _benefitIconsUiControlFactory),
                new BenefitIcon(_iconsStates2,
                    _iconsStates2iconHolder,
                    _statesTxt2,
                    _statesTxt2txt,
                    _statesTxt2ticketTxt,
                    _iconsStates2notificationticketsAmountTxt,
                    _iconsStates2notification,
                    _iconsStates2amountBubbleStatesamountBubble,
                    _iconsStates2amountBubbleStates,
                    _benefitIconsUiControlFactory),
                new BenefitIcon(_iconsStates3,
                    _iconsStates3iconHolder,
                    _statesTxt3,
                    _statesTxt3txt,
                    _statesTxt3ticketTxt,
                    _iconsStates3notificationticketsAmountTxt,
                    _iconsStates3notification,
                    _iconsStates3amountBubbleStatesamountBubble,
                    _iconsStates3amountBubbleStates,
                    _benefitIconsUiControlFactory),
                new BenefitIcon(_iconsStates4,
                    _iconsStates4iconHolder,
                    _statesTxt4,
                    _statesTxt4txt,
                    _statesTxt4ticketTxt,
                    _iconsStates4notificationticketsAmountTxt,
                    _iconsStates4notification,
                    _iconsStates4amountBubbleStatesamountBubble,
                    _iconsStates4amountBubbleStates,
                    _benefitIconsUiControlFactory),
                new BenefitIcon(_iconsStates5,
                    _iconsStates5iconHolder,
                    _statesTxt5,
                    _statesTxt5txt,
                    _statesTxt5ticketTxt,
                    _iconsStates5notificationticketsAmountTxt,
                    _iconsStates5notification,
                    _iconsStates5amountBubbleStatesamountBubble,
                    _iconsStates5amountBubbleStates,
                    _benefitIconsUiControlFactory),
                new BenefitIcon(_iconsStates6,
                    _iconsStates6iconHolder,
                    _statesTxt6,
                    _statesTxt6txt,
                    _statesTxt6ticketTxt,
                    _iconsStates6notificationticketsAmountTxt,
                    _iconsStates6notification,
                    _iconsStates6amountBubbleStatesamountBubble,
                    _iconsStates6amountBubbleStates,
                    _benefitIconsUiControlFactory)
            };
        }

        /// <summary>
        /// The getter builds a new list on every read, so RenderBenefits builds it twice, once for
        /// Count and once for the indexer. Changes to a returned list do not reach the control.
        /// Index i sends the event for i + 1 icons: index 0 gives 1Icons and index 5 gives 6Icons.
        /// </summary>
        public IList<Action> SetIconsNumberStateActions => new List<Action>
        {
            BenefitsIconsContainer_1Icons,
            BenefitsIconsContainer_2Icons,
            BenefitsIconsContainer_3Icons,
            BenefitsIconsContainer_4Icons,
            BenefitsIconsContainer_5Icons,
            BenefitsIconsContainer_6Icons,
        };

        /// <summary>
        /// Shows at most six benefits, in the order given, in the first slots. The container count
        /// event is sent before any benefit state writes into its icon. Preconditions: benefits
        /// must be non-empty and iconsLimit must be at least 1, otherwise the index below is -1 or
        /// lower and the list indexer throws. Icons must already exist, so OnInitialize must have
        /// run.
        /// </summary>
        public void RenderBenefits(IList<IBenefitIconState> benefits, int iconsLimit, bool withTitle)
        {
            // Takes the smallest of the benefit count, the six count actions and the caller's
            // limit. With 8 benefits and iconsLimit 4, min(8, min(6, 4)) gives 4. With 2 benefits
            // and iconsLimit 10, it gives 2. With 9 benefits and no lower limit, the six slots cap
            // it at 6.
            var numBenefits = Math.Min(benefits.Count, Math.Min(SetIconsNumberStateActions.Count, iconsLimit));
            // Subtracts one because index 0 is the 1-icon action. For numBenefits 4 this calls
            // BenefitsIconsContainer_4Icons and sends "4Icons" to the container.
            SetIconsNumberStateActions[numBenefits - 1]();
            // Only the first numBenefits benefits are applied. Later benefits are ignored, and
            // slots at or beyond numBenefits get no Accept call here, so this method does not
            // reset their contents.
            for (var i = 0; i < numBenefits; i++)
            {
                // Each benefit state receives the icon at the same index, so benefits[0] goes to
                // the slot 1 wrapper. What the state writes into the icon, such as its kind, text
                // or bubble, is decided by that state's Accept.
                benefits[i].Accept(Icons[i]);
            }

            // When withTitle is true nothing is sent to the title node, so it keeps whatever state
            // it last had. A Hide sent by an earlier call is not undone here;
            // PurchaseBenefits_Show does that.
            if (!withTitle)
            {
                PurchaseBenefits_Hide();
            }
        }

        #region Event Senders

        /// <summary>
        /// Each sender below sends one fixed constant to one node's state machine. None of them
        /// reads or checks the node's current state, so calling one twice sends the event twice.
        /// </summary>
        public void BenefitsIconsContainer_HideIcons() => _benefitsIconsContainer.StateMachine.SendEvent(States.HideIcons);

        /// <summary>
        /// The six count senders are the entries of SetIconsNumberStateActions, in reverse of the
        /// order in which they appear here.
        /// </summary>
        public void BenefitsIconsContainer_6Icons() => _benefitsIconsContainer.StateMachine.SendEvent(States.N6Icons);

        public void BenefitsIconsContainer_5Icons() => _benefitsIconsContainer.StateMachine.SendEvent(States.N5Icons);

        public void BenefitsIconsContainer_4Icons() => _benefitsIconsContainer.StateMachine.SendEvent(States.N4Icons);

        public void BenefitsIconsContainer_3Icons() => _benefitsIconsContainer.StateMachine.SendEvent(States.N3Icons);

        public void BenefitsIconsContainer_2Icons() => _benefitsIconsContainer.StateMachine.SendEvent(States.N2Icons);

        public void BenefitsIconsContainer_1Icons() => _benefitsIconsContainer.StateMachine.SendEvent(States.N1Icons);

        /// <summary>
        /// Icon-kind senders for slot 6, one for each kind constant. Slots 5 down to 1 below repeat
        /// the same set, each aimed at its own IconsStatesN node.
        /// </summary>
        public void IconsStates6_StatusPoints() => _iconsStates6.StateMachine.SendEvent(States.StatusPoints);

        public void IconsStates6_HyperPower() => _iconsStates6.StateMachine.SendEvent(States.HyperPower);

        public void IconsStates6_Chest() => _iconsStates6.StateMachine.SendEvent(States.Chest);

        public void IconsStates6_Mgap() => _iconsStates6.StateMachine.SendEvent(States.Mgap);

        public void IconsStates6_Ticket() => _iconsStates6.StateMachine.SendEvent(States.Ticket);

        public void IconsStates6_BoostMode() => _iconsStates6.StateMachine.SendEvent(States.BoostMode);

        public void IconsStates6_TimeUnits() => _iconsStates6.StateMachine.SendEvent(States.TimeUnits);

        public void IconsStates6_TimeUnits2() => _iconsStates6.StateMachine.SendEvent(States.TimeUnits2);

        public void IconsStates6_ExtraPicks() => _iconsStates6.StateMachine.SendEvent(States.ExtraPicks);

        public void IconsStates6_SkipMissionCard() => _iconsStates6.StateMachine.SendEvent(States.SkipMissionCard);

        public void IconsStates6_ExtraKey() => _iconsStates6.StateMachine.SendEvent(States.ExtraKey);

        public void IconsStates6_Box() => _iconsStates6.StateMachine.SendEvent(States.Box);

        public void IconsStates6_Bar() => _iconsStates6.StateMachine.SendEvent(States.Bar);

        public void IconsStates6_TreatPoints() => _iconsStates6.StateMachine.SendEvent(States.TreatPoints);

        public void IconsStates6_NewExtraPicks() => _iconsStates6.StateMachine.SendEvent(States.NewExtraPicks);

        public void IconsStates6_PetProgressBoost() => _iconsStates6.StateMachine.SendEvent(States.PetProgressBoost);

        public void IconsStates6_ExtraWheel() => _iconsStates6.StateMachine.SendEvent(States.ExtraWheel);

        public void IconsStates6_ExtraBombs() => _iconsStates6.StateMachine.SendEvent(States.ExtraBombs);

        public void IconsStates6_MegaBombs() => _iconsStates6.StateMachine.SendEvent(States.MegaBombs);

        public void IconsStates6_MachineFeatures() => _iconsStates6.StateMachine.SendEvent(States.MachineFeatures);

        public void IconsStates6_PromotionWheel() => _iconsStates6.StateMachine.SendEvent(States.PromotionWheel);

        public void IconsStates6_CraftingJokerBox() => _iconsStates6.StateMachine.SendEvent(States.CraftingJokerBox);

        public void IconsStates6_ExpressSuperBonus() => _iconsStates6.StateMachine.SendEvent(States.ExpressSuperBonus);

        public void IconsStates6_ExternalBonusGame() => _iconsStates6.StateMachine.SendEvent(States.ExternalBonusGame);

        public void IconsStates6_DigitDash() => _iconsStates6.StateMachine.SendEvent(States.DigitDash);

        public void IconsStates6_PetAccessory() => _iconsStates6.StateMachine.SendEvent(States.PetAccessory);

        public void IconsStates6_WashMe() => _iconsStates6.StateMachine.SendEvent(States.WashMe);

        public void IconsStates6_ScapeBox() => _iconsStates6.StateMachine.SendEvent(States.ScapeBox);

        public void IconsStates6_GoldenWheelBonus() => _iconsStates6.StateMachine.SendEvent(States.GoldenWheelBonus);

        public void IconsStates6_GamePass() => _iconsStates6.StateMachine.SendEvent(States.GamePass);

        public void IconsStates6_SnapsBoosters() => _iconsStates6.StateMachine.SendEvent(States.SnapsBoosters);

        /// <summary>
        /// Size events for slot 6's amount bubble. Hide uses the same "hide" value as
        /// PurchaseBenefits_Hide, but targets the bubble's own state machine.
        /// </summary>
        public void IconsStates6amountBubbleStates_Hide() =>
            _iconsStates6amountBubbleStates.StateMachine.SendEvent(States.Hide);

        public void IconsStates6amountBubbleStates_Little() =>
            _iconsStates6amountBubbleStates.StateMachine.SendEvent(States.Little);

        public void IconsStates6amountBubbleStates_Medium() =>
            _iconsStates6amountBubbleStates.StateMachine.SendEvent(States.Medium);

        public void IconsStates6amountBubbleStates_Long() =>
            _iconsStates6amountBubbleStates.StateMachine.SendEvent(States.Long);

        /// <summary>
        /// Same kind senders as for slot 6, sent to IconsStates5, the slot held at Icons[4].
        /// </summary>
        public void IconsStates5_StatusPoints() => _iconsStates5.StateMachine.SendEvent(States.StatusPoints);

        public void IconsStates5_HyperPower() => _iconsStates5.StateMachine.SendEvent(States.HyperPower);

        public void IconsStates5_Chest() => _iconsStates5.StateMachine.SendEvent(States.Chest);

        public void IconsStates5_Mgap() => _iconsStates5.StateMachine.SendEvent(States.Mgap);

        public void IconsStates5_Ticket() => _iconsStates5.StateMachine.SendEvent(States.Ticket);

        public void IconsStates5_BoostMode() => _iconsStates5.StateMachine.SendEvent(States.BoostMode);

        public void IconsStates5_TimeUnits() => _iconsStates5.StateMachine.SendEvent(States.TimeUnits);

        public void IconsStates5_TimeUnits2() => _iconsStates5.StateMachine.SendEvent(States.TimeUnits2);

        public void IconsStates5_ExtraPicks() => _iconsStates5.StateMachine.SendEvent(States.ExtraPicks);

        public void IconsStates5_SkipMissionCard() => _iconsStates5.StateMachine.SendEvent(States.SkipMissionCard);

        public void IconsStates5_ExtraKey() => _iconsStates5.StateMachine.SendEvent(States.ExtraKey);

        public void IconsStates5_Box() => _iconsStates5.StateMachine.SendEvent(States.Box);

        public void IconsStates5_Bar() => _iconsStates5.StateMachine.SendEvent(States.Bar);

        public void IconsStates5_TreatPoints() => _iconsStates5.StateMachine.SendEvent(States.TreatPoints);

        public void IconsStates5_NewExtraPicks() => _iconsStates5.StateMachine.SendEvent(States.NewExtraPicks);

        public void IconsStates5_PetProgressBoost() => _iconsStates5.StateMachine.SendEvent(States.PetProgressBoost);

        public void IconsStates5_ExtraWheel() => _iconsStates5.StateMachine.SendEvent(States.ExtraWheel);

        public void IconsStates5_ExtraBombs() => _iconsStates5.StateMachine.SendEvent(States.ExtraBombs);

        public void IconsStates5_MegaBombs() => _iconsStates5.StateMachine.SendEvent(States.MegaBombs);

        public void IconsStates5_MachineFeatures() => _iconsStates5.StateMachine.SendEvent(States.MachineFeatures);

        public void IconsStates5_PromotionWheel() => _iconsStates5.StateMachine.SendEvent(States.PromotionWheel);

        public void IconsStates5_CraftingJokerBox() => _iconsStates5.StateMachine.SendEvent(States.CraftingJokerBox);

        public void IconsStates5_ExpressSuperBonus() => _iconsStates5.StateMachine.SendEvent(States.ExpressSuperBonus);

        public void IconsStates5_ExternalBonusGame() => _iconsStates5.StateMachine.SendEvent(States.ExternalBonusGame);

        public void IconsStates5_DigitDash() => _iconsStates5.StateMachine.SendEvent(States.DigitDash);

        public void IconsStates5_PetAccessory() => _iconsStates5.StateMachine.SendEvent(States.PetAccessory);

        public void IconsStates5_WashMe() => _iconsStates5.StateMachine.SendEvent(States.WashMe);

        public void IconsStates5_ScapeBox() => _iconsStates5.StateMachine.SendEvent(States.ScapeBox);

        public void IconsStates5_GoldenWheelBonus() => _iconsStates5.StateMachine.SendEvent(States.GoldenWheelBonus);

        public void IconsStates5_GamePass() => _iconsStates5.StateMachine.SendEvent(States.GamePass);

        public void IconsStates5_SnapsBoosters() => _iconsStates5.StateMachine.SendEvent(States.SnapsBoosters);

        /// <summary>
        /// Amount bubble sizes for slot 5.
        /// </summary>
        public void IconsStates5amountBubbleStates_Hide() =>
            _iconsStates5amountBubbleStates.StateMachine.SendEvent(States.Hide);

        public void IconsStates5amountBubbleStates_Little() =>
            _iconsStates5amountBubbleStates.StateMachine.SendEvent(States.Little);

        public void IconsStates5amountBubbleStates_Medium() =>
            _iconsStates5amountBubbleStates.StateMachine.SendEvent(States.Medium);

        public void IconsStates5amountBubbleStates_Long() =>
            _iconsStates5amountBubbleStates.StateMachine.SendEvent(States.Long);

        /// <summary>
        /// Kind senders for IconsStates4, the slot held at Icons[3].
        /// </summary>
        public void IconsStates4_StatusPoints() => _iconsStates4.StateMachine.SendEvent(States.StatusPoints);

        public void IconsStates4_HyperPower() => _iconsStates4.StateMachine.SendEvent(States.HyperPower);

        public void IconsStates4_Chest() => _iconsStates4.StateMachine.SendEvent(States.Chest);

        public void IconsStates4_Mgap() => _iconsStates4.StateMachine.SendEvent(States.Mgap);

        public void IconsStates4_Ticket() => _iconsStates4.StateMachine.SendEvent(States.Ticket);

        public void IconsStates4_BoostMode() => _iconsStates4.StateMachine.SendEvent(States.BoostMode);

        public void IconsStates4_TimeUnits() => _iconsStates4.StateMachine.SendEvent(States.TimeUnits);

        public void IconsStates4_TimeUnits2() => _iconsStates4.StateMachine.SendEvent(States.TimeUnits2);

        public void IconsStates4_ExtraPicks() => _iconsStates4.StateMachine.SendEvent(States.ExtraPicks);

        public void IconsStates4_SkipMissionCard() => _iconsStates4.StateMachine.SendEvent(States.SkipMissionCard);

        public void IconsStates4_ExtraKey() => _iconsStates4.StateMachine.SendEvent(States.ExtraKey);

        public void IconsStates4_Box() => _iconsStates4.StateMachine.SendEvent(States.Box);

        public void IconsStates4_Bar() => _iconsStates4.StateMachine.SendEvent(States.Bar);

        public void IconsStates4_TreatPoints() => _iconsStates4.StateMachine.SendEvent(States.TreatPoints);

        public void IconsStates4_NewExtraPicks() => _iconsStates4.StateMachine.SendEvent(States.NewExtraPicks);

        public void IconsStates4_PetProgressBoost() => _iconsStates4.StateMachine.SendEvent(States.PetProgressBoost);

        public void IconsStates4_ExtraWheel() => _iconsStates4.StateMachine.SendEvent(States.ExtraWheel);

        public void IconsStates4_ExtraBombs() => _iconsStates4.StateMachine.SendEvent(States.ExtraBombs);

        public void IconsStates4_MegaBombs() => _iconsStates4.StateMachine.SendEvent(States.MegaBombs);

        public void IconsStates4_MachineFeatures() => _iconsStates4.StateMachine.SendEvent(States.MachineFeatures);

        public void IconsStates4_PromotionWheel() => _iconsStates4.StateMachine.SendEvent(States.PromotionWheel);

        public void IconsStates4_CraftingJokerBox() => _iconsStates4.StateMachine.SendEvent(States.CraftingJokerBox);

        public void IconsStates4_ExpressSuperBonus() => _iconsStates4.StateMachine.SendEvent(States.ExpressSuperBonus);

        public void IconsStates4_ExternalBonusGame() => _iconsStates4.StateMachine.SendEvent(States.ExternalBonusGame);

        public void IconsStates4_DigitDash() => _iconsStates4.StateMachine.SendEvent(States.DigitDash);

        public void IconsStates4_PetAccessory() => _iconsStates4.StateMachine.SendEvent(States.PetAccessory);

        public void IconsStates4_WashMe() => _iconsStates4.StateMachine.SendEvent(States.WashMe);

        public void IconsStates4_ScapeBox() => _iconsStates4.StateMachine.SendEvent(States.ScapeBox);

        public void IconsStates4_GoldenWheelBonus() => _iconsStates4.StateMachine.SendEvent(States.GoldenWheelBonus);

        public void IconsStates4_GamePass() => _iconsStates4.StateMachine.SendEvent(States.GamePass);

        public void IconsStates4_SnapsBoosters() => _iconsStates4.StateMachine.SendEvent(States.SnapsBoosters);

        /// <summary>
        /// Amount bubble sizes for slot 4.
        /// </summary>
        public void IconsStates4amountBubbleStates_Hide() =>
            _iconsStates4amountBubbleStates.StateMachine.SendEvent(States.Hide);

        public void IconsStates4amountBubbleStates_Little() =>
            _iconsStates4amountBubbleStates.StateMachine.SendEvent(States.Little);

        public void IconsStates4amountBubbleStates_Medium() =>
            _iconsStates4amountBubbleStates.StateMachine.SendEvent(States.Medium);

        public void IconsStates4amountBubbleStates_Long() =>
            _iconsStates4amountBubbleStates.StateMachine.SendEvent(States.Long);

        /// <summary>
        /// Kind senders for IconsStates3, the slot held at Icons[2].
        /// </summary>
        public void IconsStates3_StatusPoints() => _iconsStates3.StateMachine.SendEvent(States.StatusPoints);

        public void IconsStates3_HyperPower() => _iconsStates3.StateMachine.SendEvent(States.HyperPower);

        public void IconsStates3_Chest() => _iconsStates3.StateMachine.SendEvent(States.Chest);

        public void IconsStates3_Mgap() => _iconsStates3.StateMachine.SendEvent(States.Mgap);

        public void IconsStates3_Ticket() => _iconsStates3.StateMachine.SendEvent(States.Ticket);

        public void IconsStates3_BoostMode() => _iconsStates3.StateMachine.SendEvent(States.BoostMode);

        public void IconsStates3_TimeUnits() => _iconsStates3.StateMachine.SendEvent(States.TimeUnits);

        public void IconsStates3_TimeUnits2() => _iconsStates3.StateMachine.SendEvent(States.TimeUnits2);

        public void IconsStates3_ExtraPicks() => _iconsStates3.StateMachine.SendEvent(States.ExtraPicks);

        public void IconsStates3_SkipMissionCard() => _iconsStates3.StateMachine.SendEvent(States.SkipMissionCard);

        public void IconsStates3_ExtraKey() => _iconsStates3.StateMachine.SendEvent(States.ExtraKey);

        public void IconsStates3_Box() => _iconsStates3.StateMachine.SendEvent(States.Box);

        public void IconsStates3_Bar() => _iconsStates3.StateMachine.SendEvent(States.Bar);

        public void IconsStates3_TreatPoints() => _iconsStates3.StateMachine.SendEvent(States.TreatPoints);

        public void IconsStates3_NewExtraPicks() => _iconsStates3.StateMachine.SendEvent(States.NewExtraPicks);

        public void IconsStates3_PetProgressBoost() => _iconsStates3.StateMachine.SendEvent(States.PetProgressBoost);

        public void IconsStates3_ExtraWheel() => _iconsStates3.StateMachine.SendEvent(States.ExtraWheel);

        public void IconsStates3_ExtraBombs() => _iconsStates3.StateMachine.SendEvent(States.ExtraBombs);

        public void IconsStates3_MegaBombs() => _iconsStates3.StateMachine.SendEvent(States.MegaBombs);

        public void IconsStates3_MachineFeatures() => _iconsStates3.StateMachine.SendEvent(States.MachineFeatures);

        public void IconsStates3_PromotionWheel() => _iconsStates3.StateMachine.SendEvent(States.PromotionWheel);

        public void IconsStates3_CraftingJokerBox() => _iconsStates3.StateMachine.SendEvent(States.CraftingJokerBox);

        public void IconsStates3_ExpressSuperBonus() => _iconsStates3.StateMachine.SendEvent(States.ExpressSuperBonus);

        public void IconsStates3_ExternalBonusGame() => _iconsStates3.StateMachine.SendEvent(States.ExternalBonusGame);

        public void IconsStates3_DigitDash() => _iconsStates3.StateMachine.SendEvent(States.DigitDash);

        public void IconsStates3_PetAccessory() => _iconsStates3.StateMachine.SendEvent(States.PetAccessory);

        public void IconsStates3_WashMe() => _iconsStates3.StateMachine.SendEvent(States.WashMe);

        public void IconsStates3_ScapeBox() => _iconsStates3.StateMachine.SendEvent(States.ScapeBox);

        public void IconsStates3_GoldenWheelBonus() => _iconsStates3.StateMachine.SendEvent(States.GoldenWheelBonus);

        public void IconsStates3_GamePass() => _iconsStates3.StateMachine.SendEvent(States.GamePass);

        public void IconsStates3_SnapsBoosters() => _iconsStates3.StateMachine.SendEvent(States.SnapsBoosters);

        /// <summary>
        /// Amount bubble sizes for slot 3.
        /// </summary>
        public void IconsStates3amountBubbleStates_Hide() =>
            _iconsStates3amountBubbleStates.StateMachine.SendEvent(States.Hide);

        public void IconsStates3amountBubbleStates_Little() =>
            _iconsStates3amountBubbleStates.StateMachine.SendEvent(States.Little);

        public void IconsStates3amountBubbleStates_Medium() =>
            _iconsStates3amountBubbleStates.StateMachine.SendEvent(States.Medium);

        public void IconsStates3amountBubbleStates_Long() =>
            _iconsStates3amountBubbleStates.StateMachine.SendEvent(States.Long);

        /// <summary>
        /// Kind senders for IconsStates2, the slot held at Icons[1].
        /// </summary>
        public void IconsStates2_StatusPoints() => _iconsStates2.StateMachine.SendEvent(States.StatusPoints);

        public void IconsStates2_HyperPower() => _iconsStates2.StateMachine.SendEvent(States.HyperPower);

        public void IconsStates2_Chest() => _iconsStates2.StateMachine.SendEvent(States.Chest);

        public void IconsStates2_Mgap() => _iconsStates2.StateMachine.SendEvent(States.Mgap);

        public void IconsStates2_Ticket() => _iconsStates2.StateMachine.SendEvent(States.Ticket);

        public void IconsStates2_BoostMode() => _iconsStates2.StateMachine.SendEvent(States.BoostMode);

        public void IconsStates2_TimeUnits() => _iconsStates2.StateMachine.SendEvent(States.TimeUnits);

        public void IconsStates2_TimeUnits2() => _iconsStates2.StateMachine.SendEvent(States.TimeUnits2);

        public void IconsStates2_ExtraPicks() => _iconsStates2.StateMachine.SendEvent(States.ExtraPicks);

        public void IconsStates2_SkipMissionCard() => _iconsStates2.StateMachine.SendEvent(States.SkipMissionCard);

        public void IconsStates2_ExtraKey() => _iconsStates2.StateMachine.SendEvent(States.ExtraKey);

        public void IconsStates2_Box() => _iconsStates2.StateMachine.SendEvent(States.Box);

        public void IconsStates2_Bar() => _iconsStates2.StateMachine.SendEvent(States.Bar);

        public void IconsStates2_TreatPoints() => _iconsStates2.StateMachine.SendEvent(States.TreatPoints);

        public void IconsStates2_NewExtraPicks() => _iconsStates2.StateMachine.SendEvent(States.NewExtraPicks);

        public void IconsStates2_PetProgressBoost() => _iconsStates2.StateMachine.SendEvent(States.PetProgressBoost);

        public void IconsStates2_ExtraWheel() => _iconsStates2.StateMachine.SendEvent(States.ExtraWheel);

        public void IconsStates2_ExtraBombs() => _iconsStates2.StateMachine.SendEvent(States.ExtraBombs);

        public void IconsStates2_MegaBombs() => _iconsStates2.StateMachine.SendEvent(States.MegaBombs);

        public void IconsStates2_MachineFeatures() => _iconsStates2.StateMachine.SendEvent(States.MachineFeatures);

        public void IconsStates2_PromotionWheel() => _iconsStates2.StateMachine.SendEvent(States.PromotionWheel);

        public void IconsStates2_CraftingJokerBox() => _iconsStates2.StateMachine.SendEvent(States.CraftingJokerBox);

        public void IconsStates2_ExpressSuperBonus() => _iconsStates2.StateMachine.SendEvent(States.ExpressSuperBonus);

        public void IconsStates2_ExternalBonusGame() => _iconsStates2.StateMachine.SendEvent(States.ExternalBonusGame);

        public void IconsStates2_DigitDash() => _iconsStates2.StateMachine.SendEvent(States.DigitDash);

        public void IconsStates2_PetAccessory() => _iconsStates2.StateMachine.SendEvent(States.PetAccessory);

        public void IconsStates2_WashMe() => _iconsStates2.StateMachine.SendEvent(States.WashMe);

        public void IconsStates2_ScapeBox() => _iconsStates2.StateMachine.SendEvent(States.ScapeBox);

        public void IconsStates2_GoldenWheelBonus() => _iconsStates2.StateMachine.SendEvent(States.GoldenWheelBonus);

        public void IconsStates2_GamePass() => _iconsStates2.StateMachine.SendEvent(States.GamePass);

        public void IconsStates2_SnapsBoosters() => _iconsStates2.StateMachine.SendEvent(States.SnapsBoosters);

        /// <summary>
        /// Amount bubble sizes for slot 2.
        /// </summary>
        public void IconsStates2amountBubbleStates_Hide() =>
            _iconsStates2amountBubbleStates.StateMachine.SendEvent(States.Hide);

        public void IconsStates2amountBubbleStates_Little() =>
            _iconsStates2amountBubbleStates.StateMachine.SendEvent(States.Little);

        public void IconsStates2amountBubbleStates_Medium() =>
            _iconsStates2amountBubbleStates.StateMachine.SendEvent(States.Medium);

        public void IconsStates2amountBubbleStates_Long() =>
            _iconsStates2amountBubbleStates.StateMachine.SendEvent(States.Long);

        /// <summary>
        /// Kind senders for IconsStates1. This is the first slot, at Icons[0], and it is filled by
        /// every non-empty RenderBenefits call.
        /// </summary>
        public void IconsStates1_StatusPoints() => _iconsStates1.StateMachine.SendEvent(States.StatusPoints);

        public void IconsStates1_HyperPower() => _iconsStates1.StateMachine.SendEvent(States.HyperPower);

        public void IconsStates1_Chest() => _iconsStates1.StateMachine.SendEvent(States.Chest);

        public void IconsStates1_Mgap() => _iconsStates1.StateMachine.SendEvent(States.Mgap);

        public void IconsStates1_Ticket() => _iconsStates1.StateMachine.SendEvent(States.Ticket);

        public void IconsStates1_BoostMode() => _iconsStates1.StateMachine.SendEvent(States.BoostMode);

        public void IconsStates1_TimeUnits() => _iconsStates1.StateMachine.SendEvent(States.TimeUnits);

        public void IconsStates1_TimeUnits2() => _iconsStates1.StateMachine.SendEvent(States.TimeUnits2);

        public void IconsStates1_ExtraPicks() => _iconsStates1.StateMachine.SendEvent(States.ExtraPicks);

        public void IconsStates1_SkipMissionCard() => _iconsStates1.StateMachine.SendEvent(States.SkipMissionCard);

        public void IconsStates1_ExtraKey() => _iconsStates1.StateMachine.SendEvent(States.ExtraKey);

        public void IconsStates1_Box() => _iconsStates1.StateMachine.SendEvent(States.Box);

        public void IconsStates1_Bar() => _iconsStates1.StateMachine.SendEvent(States.Bar);

        public void IconsStates1_TreatPoints() => _iconsStates1.StateMachine.SendEvent(States.TreatPoints);

        public void IconsStates1_NewExtraPicks() => _iconsStates1.StateMachine.SendEvent(States.NewExtraPicks);

        public void IconsStates1_PetProgressBoost() => _iconsStates1.StateMachine.SendEvent(States.PetProgressBoost);

        public void IconsStates1_ExtraWheel() => _iconsStates1.StateMachine.SendEvent(States.ExtraWheel);

        public void IconsStates1_ExtraBombs() => _iconsStates1.StateMachine.SendEvent(States.ExtraBombs);

        public void IconsStates1_MegaBombs() => _iconsStates1.StateMachine.SendEvent(States.MegaBombs);

        public void IconsStates1_MachineFeatures() => _iconsStates1.StateMachine.SendEvent(States.MachineFeatures);

        public void IconsStates1_PromotionWheel() => _iconsStates1.StateMachine.SendEvent(States.PromotionWheel);

        public void IconsStates1_CraftingJokerBox() => _iconsStates1.StateMachine.SendEvent(States.CraftingJokerBox);

        public void IconsStates1_ExpressSuperBonus() => _iconsStates1.StateMachine.SendEvent(States.ExpressSuperBonus);

        public void IconsStates1_ExternalBonusGame() => _iconsStates1.StateMachine.SendEvent(States.ExternalBonusGame);

        public void IconsStates1_DigitDash() => _iconsStates1.StateMachine.SendEvent(States.DigitDash);

        public void IconsStates1_PetAccessory() => _iconsStates1.StateMachine.SendEvent(States.PetAccessory);

        public void IconsStates1_WashMe() => _iconsStates1.StateMachine.SendEvent(States.WashMe);

        public void IconsStates1_ScapeBox() => _iconsStates1.StateMachine.SendEvent(States.ScapeBox);

        public void IconsStates1_GoldenWheelBonus() => _iconsStates1.StateMachine.SendEvent(States.GoldenWheelBonus);

        public void IconsStates1_GamePass() => _iconsStates1.StateMachine.SendEvent(States.GamePass);

        public void IconsStates1_SnapsBoosters() => _iconsStates1.StateMachine.SendEvent(States.SnapsBoosters);

        /// <summary>
        /// Amount bubble sizes for slot 1.
        /// </summary>
        public void IconsStates1amountBubbleStates_Hide() =>
            _iconsStates1amountBubbleStates.StateMachine.SendEvent(States.Hide);

        public void IconsStates1amountBubbleStates_Little() =>
            _iconsStates1amountBubbleStates.StateMachine.SendEvent(States.Little);

        public void IconsStates1amountBubbleStates_Medium() =>
            _iconsStates1amountBubbleStates.StateMachine.SendEvent(States.Medium);

        public void IconsStates1amountBubbleStates_Long() =>
            _iconsStates1amountBubbleStates.StateMachine.SendEvent(States.Long);

        /// <summary>
        /// Text-node senders for slot 6: plain and bold text, 0 to 5 stars, the two picture states,
        /// and rarity 1 to 5. The same set repeats for statesTxt5 down to statesTxt1.
        /// </summary>
        public void StatesTxt6_Txt() => _statesTxt6.StateMachine.SendEvent(States.Txt);

        public void StatesTxt6_0stars() => _statesTxt6.StateMachine.SendEvent(States.N0stars);

        public void StatesTxt6_1stars() => _statesTxt6.StateMachine.SendEvent(States.N1stars);

        public void StatesTxt6_2stars() => _statesTxt6.StateMachine.SendEvent(States.N2stars);

        public void StatesTxt6_3stars() => _statesTxt6.StateMachine.SendEvent(States.N3stars);

        public void StatesTxt6_4stars() => _statesTxt6.StateMachine.SendEvent(States.N4stars);

        public void StatesTxt6_5stars() => _statesTxt6.StateMachine.SendEvent(States.N5stars);

        public void StatesTxt6_TxtBold() => _statesTxt6.StateMachine.SendEvent(States.TxtBold);

        public void StatesTxt6_BoostModePic() => _statesTxt6.StateMachine.SendEvent(States.BoostModePic);

        public void StatesTxt6_ExtraPick() => _statesTxt6.StateMachine.SendEvent(States.ExtraPick);

        public void StatesTxt6_1rarity() => _statesTxt6.StateMachine.SendEvent(States.N1rarity);

        public void StatesTxt6_2rarity() => _statesTxt6.StateMachine.SendEvent(States.N2rarity);

        public void StatesTxt6_3rarity() => _statesTxt6.StateMachine.SendEvent(States.N3rarity);

        public void StatesTxt6_4rarity() => _statesTxt6.StateMachine.SendEvent(States.N4rarity);

        public void StatesTxt6_5rarity() => _statesTxt6.StateMachine.SendEvent(States.N5rarity);

        /// <summary>
        /// Text-node senders for slot 5.
        /// </summary>
        public void StatesTxt5_Txt() => _statesTxt5.StateMachine.SendEvent(States.Txt);

        public void StatesTxt5_0stars() => _statesTxt5.StateMachine.SendEvent(States.N0stars);

        public void StatesTxt5_1stars() => _statesTxt5.StateMachine.SendEvent(States.N1stars);

        public void StatesTxt5_2stars() => _statesTxt5.StateMachine.SendEvent(States.N2stars);

        public void StatesTxt5_3stars() => _statesTxt5.StateMachine.SendEvent(States.N3stars);

        public void StatesTxt5_4stars() => _statesTxt5.StateMachine.SendEvent(States.N4stars);

        public void StatesTxt5_5stars() => _statesTxt5.StateMachine.SendEvent(States.N5stars);

        public void StatesTxt5_TxtBold() => _statesTxt5.StateMachine.SendEvent(States.TxtBold);

        public void StatesTxt5_BoostModePic() => _statesTxt5.StateMachine.SendEvent(States.BoostModePic);

        public void StatesTxt5_ExtraPick() => _statesTxt5.StateMachine.SendEvent(States.ExtraPick);

        public void StatesTxt5_1rarity() => _statesTxt5.StateMachine.SendEvent(States.N1rarity);

        public void StatesTxt5_2rarity() => _statesTxt5.StateMachine.SendEvent(States.N2rarity);

        public void StatesTxt5_3rarity() => _statesTxt5.StateMachine.SendEvent(States.N3rarity);

        public void StatesTxt5_4rarity() => _statesTxt5.StateMachine.SendEvent(States.N4rarity);

        public void StatesTxt5_5rarity() => _statesTxt5.StateMachine.SendEvent(States.N5rarity);

        /// <summary>
        /// Text-node senders for slot 4.
        /// </summary>
        public void StatesTxt4_Txt() => _statesTxt4.StateMachine.SendEvent(States.Txt);

        public void StatesTxt4_0stars() => _statesTxt4.StateMachine.SendEvent(States.N0stars);

        public void StatesTxt4_1stars() => _statesTxt4.StateMachine.SendEvent(States.N1stars);

        public void StatesTxt4_2stars() => _statesTxt4.StateMachine.SendEvent(States.N2stars);

        public void StatesTxt4_3stars() => _statesTxt4.StateMachine.SendEvent(States.N3stars);

        public void StatesTxt4_4stars() => _statesTxt4.StateMachine.SendEvent(States.N4stars);

        public void StatesTxt4_5stars() => _statesTxt4.StateMachine.SendEvent(States.N5stars);

        public void StatesTxt4_TxtBold() => _statesTxt4.StateMachine.SendEvent(States.TxtBold);

        public void StatesTxt4_BoostModePic() => _statesTxt4.StateMachine.SendEvent(States.BoostModePic);

        public void StatesTxt4_ExtraPick() => _statesTxt4.StateMachine.SendEvent(States.ExtraPick);

        public void StatesTxt4_1rarity() => _statesTxt4.StateMachine.SendEvent(States.N1rarity);

        public void StatesTxt4_2rarity() => _statesTxt4.StateMachine.SendEvent(States.N2rarity);

        public void StatesTxt4_3rarity() => _statesTxt4.StateMachine.SendEvent(States.N3rarity);

        public void StatesTxt4_4rarity() => _statesTxt4.StateMachine.SendEvent(States.N4rarity);

        public void StatesTxt4_5rarity() => _statesTxt4.StateMachine.SendEvent(States.N5rarity);

        /// <summary>
        /// Text-node senders for slot 3.
        /// </summary>
        public void StatesTxt3_Txt() => _statesTxt3.StateMachine.SendEvent(States.Txt);

        public void StatesTxt3_0stars() => _statesTxt3.StateMachine.SendEvent(States.N0stars);

        public void StatesTxt3_1stars() => _statesTxt3.StateMachine.SendEvent(States.N1stars);

        public void StatesTxt3_2stars() => _statesTxt3.StateMachine.SendEvent(States.N2stars);

        public void StatesTxt3_3stars() => _statesTxt3.StateMachine.SendEvent(States.N3stars);

        public void StatesTxt3_4stars() => _statesTxt3.StateMachine.SendEvent(States.N4stars);

        public void StatesTxt3_5stars() => _statesTxt3.StateMachine.SendEvent(States.N5stars);

        public void StatesTxt3_TxtBold() => _statesTxt3.StateMachine.SendEvent(States.TxtBold);

        public void StatesTxt3_BoostModePic() => _statesTxt3.StateMachine.SendEvent(States.BoostModePic);

        public void StatesTxt3_ExtraPick() => _statesTxt3.StateMachine.SendEvent(States.ExtraPick);

        public void StatesTxt3_1rarity() => _statesTxt3.StateMachine.SendEvent(States.N1rarity);

        public void StatesTxt3_2rarity() => _statesTxt3.StateMachine.SendEvent(States.N2rarity);

        public void StatesTxt3_3rarity() => _statesTxt3.StateMachine.SendEvent(States.N3rarity);

        public void StatesTxt3_4rarity() => _statesTxt3.StateMachine.SendEvent(States.N4rarity);

        public void StatesTxt3_5rarity() => _statesTxt3.StateMachine.SendEvent(States.N5rarity);

        /// <summary>
        /// Text-node senders for slot 2.
        /// </summary>
        public void StatesTxt2_Txt() => _statesTxt2.StateMachine.SendEvent(States.Txt);

        public void StatesTxt2_0stars() => _statesTxt2.StateMachine.SendEvent(States.N0stars);

        public void StatesTxt2_1stars() => _statesTxt2.StateMachine.SendEvent(States.N1stars);

        public void StatesTxt2_2stars() => _statesTxt2.StateMachine.SendEvent(States.N2stars);

        public void StatesTxt2_3stars() => _statesTxt2.StateMachine.SendEvent(States.N3stars);

        public void StatesTxt2_4stars() => _statesTxt2.StateMachine.SendEvent(States.N4stars);

        public void StatesTxt2_5stars() => _statesTxt2.StateMachine.SendEvent(States.N5stars);

        public void StatesTxt2_TxtBold() => _statesTxt2.StateMachine.SendEvent(States.TxtBold);

        public void StatesTxt2_BoostModePic() => _statesTxt2.StateMachine.SendEvent(States.BoostModePic);

        public void StatesTxt2_ExtraPick() => _statesTxt2.StateMachine.SendEvent(States.ExtraPick);

        public void StatesTxt2_1rarity() => _statesTxt2.StateMachine.SendEvent(States.N1rarity);

        public void StatesTxt2_2rarity() => _statesTxt2.StateMachine.SendEvent(States.N2rarity);

        public void StatesTxt2_3rarity() => _statesTxt2.StateMachine.SendEvent(States.N3rarity);

        public void StatesTxt2_4rarity() => _statesTxt2.StateMachine.SendEvent(States.N4rarity);

        public void StatesTxt2_5rarity() => _statesTxt2.StateMachine.SendEvent(States.N5rarity);

        /// <summary>
        /// Text-node senders for slot 1, the text node handed to Icons[0].
        /// </summary>
        public void StatesTxt1_Txt() => _statesTxt1.StateMachine.SendEvent(States.Txt);

        public void StatesTxt1_0stars() => _statesTxt1.StateMachine.SendEvent(States.N0stars);

        public void StatesTxt1_1stars() => _statesTxt1.StateMachine.SendEvent(States.N1stars);

        public void StatesTxt1_2stars() => _statesTxt1.StateMachine.SendEvent(States.N2stars);

        public void StatesTxt1_3stars() => _statesTxt1.StateMachine.SendEvent(States.N3stars);

        public void StatesTxt1_4stars() => _statesTxt1.StateMachine.SendEvent(States.N4stars);

        public void StatesTxt1_5stars() => _statesTxt1.StateMachine.SendEvent(States.N5stars);

        public void StatesTxt1_TxtBold() => _statesTxt1.StateMachine.SendEvent(States.TxtBold);

        public void StatesTxt1_BoostModePic() => _statesTxt1.StateMachine.SendEvent(States.BoostModePic);

        public void StatesTxt1_ExtraPick() => _statesTxt1.StateMachine.SendEvent(States.ExtraPick);

        public void StatesTxt1_1rarity() => _statesTxt1.StateMachine.SendEvent(States.N1rarity);

        public void StatesTxt1_2rarity() => _statesTxt1.StateMachine.SendEvent(States.N2rarity);

        public void StatesTxt1_3rarity() => _statesTxt1.StateMachine.SendEvent(States.N3rarity);

        public void StatesTxt1_4rarity() => _statesTxt1.StateMachine.SendEvent(States.N4rarity);

        public void StatesTxt1_5rarity() => _statesTxt1.StateMachine.SendEvent(States.N5rarity);

        /// <summary>
        /// The only sender of "show" to the title node. RenderBenefits never calls it, so restoring
        /// the title after a hidden render is up to the caller.
        /// </summary>
        public void PurchaseBenefits_Show() => _purchaseBenefits.StateMachine.SendEvent(States.Show);

        /// <summary>
        /// Called by RenderBenefits whenever withTitle is false.
        /// </summary>
        public void PurchaseBenefits_Hide() => _purchaseBenefits.StateMachine.SendEvent(States.Hide);

        /// <summary>
        /// Sends "up" to the button's own state machine, separately from the Clicked event wired in
        /// OnInitialize.
        /// </summary>
        public void Benefitsbutton_Up() => _benefitsbutton.StateMachine.SendEvent(States.Up);

        #endregion

        /// <summary>
        /// Fills every node field by id. Each lookup runs on a node found earlier, so the order
        /// matters: the container first, then its direct children, then each slot's children, and
        /// finally the grandchildren under notification and amountBubbleStates. Ids such as
        /// iconHolder repeat across slots and are looked up from each slot's own node, not from the
        /// scene root.
        /// </summary>
        protected override void InitializeComponents()
        {
            // The only lookup made on the scene object itself. All later lookups hang off this
            // node, so a wrong id here affects every field below.
            _benefitsIconsContainer = _sceneObject.FindById<ControlNode>("benefitsIconsContainer");
            // The slot nodes are direct children of the container, with capitalised ids
            // IconsStates6 to IconsStates1.
            _iconsStates6 = _benefitsIconsContainer.FindById<ControlNode>("IconsStates6");
            _iconsStates5 = _benefitsIconsContainer.FindById<ControlNode>("IconsStates5");
            _iconsStates4 = _benefitsIconsContainer.FindById<ControlNode>("IconsStates4");
            _iconsStates3 = _benefitsIconsContainer.FindById<ControlNode>("IconsStates3");
            _iconsStates2 = _benefitsIconsContainer.FindById<ControlNode>("IconsStates2");
            _iconsStates1 = _benefitsIconsContainer.FindById<ControlNode>("IconsStates1");
            // The text nodes are also looked up under the container, not under their slot nodes,
            // with lower-case ids statesTxt6 to statesTxt1.
            _statesTxt6 = _benefitsIconsContainer.FindById<ControlNode>("statesTxt6");
            _statesTxt5 = _benefitsIconsContainer.FindById<ControlNode>("statesTxt5");
            _statesTxt4 = _benefitsIconsContainer.FindById<ControlNode>("statesTxt4");
            _statesTxt3 = _benefitsIconsContainer.FindById<ControlNode>("statesTxt3");
            _statesTxt2 = _benefitsIconsContainer.FindById<ControlNode>("statesTxt2");
            _statesTxt1 = _benefitsIconsContainer.FindById<ControlNode>("statesTxt1");
            // The title node and the button are looked up under the container. The button is typed
            // as ButtonNode, which gives OnInitialize access to its Clicked event.
            _purchaseBenefits = _benefitsIconsContainer.FindById<ControlNode>("purchaseBenefits");
            _benefitsbutton = _benefitsIconsContainer.FindById<ButtonNode>("benefitsbutton");
            // From here on each slot node is searched for children sharing the same id, giving one
            // field for each slot.
            _iconsStates6iconHolder = _iconsStates6.FindById<ContainerNode>("iconHolder");
            _iconsStates5iconHolder = _iconsStates5.FindById<ContainerNode>("iconHolder");
            _iconsStates4iconHolder = _iconsStates4.FindById<ContainerNode>("iconHolder");
            _iconsStates3iconHolder = _iconsStates3.FindById<ContainerNode>("iconHolder");
            _iconsStates2iconHolder = _iconsStates2.FindById<ContainerNode>("iconHolder");
            _iconsStates1iconHolder = _iconsStates1.FindById<ContainerNode>("iconHolder");
            _iconsStates6pegasusIconTooltip = _iconsStates6.FindById<ContainerNode>("pegasusIconTooltip");
            _iconsStates5pegasusIconTooltip = _iconsStates5.FindById<ContainerNode>("pegasusIconTooltip");
            _iconsStates4pegasusIconTooltip = _iconsStates4.FindById<ContainerNode>("pegasusIconTooltip");
            _iconsStates3pegasusIconTooltip = _iconsStates3.FindById<ContainerNode>("pegasusIconTooltip");
            _iconsStates2pegasusIconTooltip = _iconsStates2.FindById<ContainerNode>("pegasusIconTooltip");
            _iconsStates1pegasusIconTooltip = _iconsStates1.FindById<ContainerNode>("pegasusIconTooltip");
            _iconsStates6notification = _iconsStates6.FindById<ContainerNode>("notification");
            _iconsStates5notification = _iconsStates5.FindById<ContainerNode>("notification");
            _iconsStates4notification = _iconsStates4.FindById<ContainerNode>("notification");
            _iconsStates3notification = _iconsStates3.FindById<ContainerNode>("notification");
            _iconsStates2notification = _iconsStates2.FindById<ContainerNode>("notification");
            _iconsStates1notification = _iconsStates1.FindById<ContainerNode>("notification");
            _iconsStates6boxIconTooltip = _iconsStates6.FindById<ContainerNode>("boxIconTooltip");
            _iconsStates5boxIconTooltip = _iconsStates5.FindById<ContainerNode>("boxIconTooltip");
            _iconsStates4boxIconTooltip = _iconsStates4.FindById<ContainerNode>("boxIconTooltip");
            _iconsStates3boxIconTooltip = _iconsStates3.FindById<ContainerNode>("boxIconTooltip");
            _iconsStates2boxIconTooltip = _iconsStates2.FindById<ContainerNode>("boxIconTooltip");
            _iconsStates1boxIconTooltip = _iconsStates1.FindById<ContainerNode>("boxIconTooltip");
            // The amount bubble state nodes must be set here before the amountBubble text lookups
            // further down, which search inside them.
            _iconsStates6amountBubbleStates = _iconsStates6.FindById<ControlNode>("amountBubbleStates");
            _iconsStates5amountBubbleStates = _iconsStates5.FindById<ControlNode>("amountBubbleStates");
            _iconsStates4amountBubbleStates = _iconsStates4.FindById<ControlNode>("amountBubbleStates");
            _iconsStates3amountBubbleStates = _iconsStates3.FindById<ControlNode>("amountBubbleStates");
            _iconsStates2amountBubbleStates = _iconsStates2.FindById<ControlNode>("amountBubbleStates");
            _iconsStates1amountBubbleStates = _iconsStates1.FindById<ControlNode>("amountBubbleStates");
            // The txt, ticketTxt and extraPickTxt children are looked up inside each statesTxtN
            // node.
            _statesTxt6txt = _statesTxt6.FindById<BitmapTextNode>("txt");
            _statesTxt5txt = _statesTxt5.FindById<BitmapTextNode>("txt");
            _statesTxt4txt = _statesTxt4.FindById<BitmapTextNode>("txt");
            _statesTxt3txt = _statesTxt3.FindById<BitmapTextNode>("txt");
            _statesTxt2txt = _statesTxt2.FindById<BitmapTextNode>("txt");
            _statesTxt1txt = _statesTxt1.FindById<BitmapTextNode>("txt");
            _statesTxt6ticketTxt = _statesTxt6.FindById<BitmapTextNode>("ticketTxt");
            _statesTxt5ticketTxt = _statesTxt5.FindById<BitmapTextNode>("ticketTxt");
            _statesTxt4ticketTxt = _statesTxt4.FindById<BitmapTextNode>("ticketTxt");
            _statesTxt3ticketTxt = _statesTxt3.FindById<BitmapTextNode>("ticketTxt");
            _statesTxt2ticketTxt = _statesTxt2.FindById<BitmapTextNode>("ticketTxt");
            _statesTxt1ticketTxt = _statesTxt1.FindById<BitmapTextNode>("ticketTxt");
            _statesTxt6extraPickTxt = _statesTxt6.FindById<BitmapTextNode>("extraPickTxt");
            _statesTxt5extraPickTxt = _statesTxt5.FindById<BitmapTextNode>("extraPickTxt");
            _statesTxt4extraPickTxt = _statesTxt4.FindById<BitmapTextNode>("extraPickTxt");
            _statesTxt3extraPickTxt = _statesTxt3.FindById<BitmapTextNode>("extraPickTxt");
            _statesTxt2extraPickTxt = _statesTxt2.FindById<BitmapTextNode>("extraPickTxt");
            _statesTxt1extraPickTxt = _statesTxt1.FindById<BitmapTextNode>("extraPickTxt");
            // Looked up inside each slot's notification container found above, so those
            // notification fields must be set first.
            _iconsStates6notificationticketsAmountTxt =
                _iconsStates6notification.FindById<LayeredBitmap2TextNode>("ticketsAmountTxt");
            _iconsStates5notificationticketsAmountTxt =
                _iconsStates5notification.FindById<LayeredBitmap2TextNode>("ticketsAmountTxt");
            _iconsStates4notificationticketsAmountTxt =
                _iconsStates4notification.FindById<LayeredBitmap2TextNode>("ticketsAmountTxt");
            _iconsStates3notificationticketsAmountTxt =
                _iconsStates3notification.FindById<LayeredBitmap2TextNode>("ticketsAmountTxt");
            _iconsStates2notificationticketsAmountTxt =
                _iconsStates2notification.FindById<LayeredBitmap2TextNode>("ticketsAmountTxt");
            _iconsStates1notificationticketsAmountTxt =
                _iconsStates1notification.FindById<LayeredBitmap2TextNode>("ticketsAmountTxt");
            // The bubble text is looked up inside its slot's amountBubbleStates node, as a
            // BitmapTextNode.
            _iconsStates6amountBubbleStatesamountBubble =
                _iconsStates6amountBubbleStates.FindById<BitmapTextNode>("amountBubble");
            _iconsStates5amountBubbleStatesamountBubble =
                _iconsStates5amountBubbleStates.FindById<BitmapTextNode>("amountBubble");
            _iconsStates4amountBubbleStatesamountBubble =
                _iconsStates4amountBubbleStates.FindById<BitmapTextNode>("amountBubble");
            _iconsStates3amountBubbleStatesamountBubble =
                _iconsStates3amountBubbleStates.FindById<BitmapTextNode>("amountBubble");
            _iconsStates2amountBubbleStatesamountBubble =
                _iconsStates2amountBubbleStates.FindById<BitmapTextNode>("amountBubble");
            _iconsStates1amountBubbleStatesamountBubble =
                _iconsStates1amountBubbleStates.FindById<BitmapTextNode>("amountBubble");
            // The base implementation runs last, after every field of this class has been
            // assigned.
            base.InitializeComponents();
        }
    }
}
