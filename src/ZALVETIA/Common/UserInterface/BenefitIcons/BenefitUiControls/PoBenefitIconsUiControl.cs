/*
 * Binds a panel of six benefit-icon slots, loaded from a scene object, to code and drives it by
 * sending named events to the state machines of its nodes. InitializeComponents resolves nodes by
 * id, from the outer container down to each slot's children. OnInitialize then wraps the per-slot
 * nodes into six BenefitIcon objects in slot order 1 to 6 and relays button clicks to
 * TooltipClicked. RenderBenefits chooses how many slots the container shows and passes each
 * benefit state its matching icon through Accept. The other public methods each send one States
 * constant to one node.
 */
using System;
using System.Collections.Generic;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons.Factory;
using Monosyne.Components.Layer2;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils.Layout.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.BenefitIcons.BenefitUiControls
{
    /// <summary>
    /// The attribute names the scene object resource this control is declared against. The ids that
    /// InitializeComponents passes to FindById refer to nodes under _sceneObject, so if a node is
    /// renamed in the scene, the matching id string there must be renamed too.
    /// </summary>
    [DynamicSceneResource("BenefitIcons/BenefitIcons/benefitsIcons{PONewLook}.object")]
    public class PoBenefitIconsUiControl : UiControl, IBenefitsUiControl
    {
        /// <summary>
        /// All six BenefitIcon instances built in OnInitialize share this factory. This class only
        /// stores it and passes it on; nothing in this class calls it directly.
        /// </summary>
        private readonly IBenefitIconsUiControlFactory _benefitIconsUiControlFactory;

        /// <summary>
        /// Root of the panel and the only node looked up from _sceneObject itself. Every slot,
        /// text-state, title and button node is found beneath it. Its state machine receives the
        /// count events 1Icons to 6Icons and the hideIcons event.
        /// </summary>
        protected ControlNode _benefitsIconsPONewLookContainer;
        /// <summary>
        /// Slot nodes, numbered 1 to 6 to match the scene ids IconsStates1 to IconsStates6. They
        /// are declared from 6 down, but Icons stores them from slot 1 up, so Icons[0] wraps
        /// _iconsStates1. Each slot's state machine takes the benefit-type events such as
        /// status_points or chest. Each slot is also the search root for its own iconHolder,
        /// tooltip, notification and amount-bubble nodes.
        /// </summary>
        protected ControlNode _iconsStates6;
        protected ControlNode _iconsStates5;
        protected ControlNode _iconsStates4;
        protected ControlNode _iconsStates3;
        protected ControlNode _iconsStates2;
        protected ControlNode _iconsStates1;
        /// <summary>
        /// Per-slot text-state nodes. They are siblings of the slot nodes under the container
        /// rather than children of them. Their state machines take the txt, stars, rarity,
        /// txt_bold, boostModePic and extraPick events, and each one is the search root for its own
        /// txt, ticketTxt and extraPickTxt text nodes.
        /// </summary>
        protected ControlNode _statesTxt6;
        protected ControlNode _statesTxt5;
        protected ControlNode _statesTxt4;
        protected ControlNode _statesTxt3;
        protected ControlNode _statesTxt2;
        protected ControlNode _statesTxt1;
        /// <summary>
        /// Title node, whose state machine takes show and hide. RenderBenefits sends it hide when
        /// called without a title and sends it nothing otherwise.
        /// </summary>
        protected ControlNode _purchaseBenefits;
        /// <summary>
        /// Button found directly under the container. OnInitialize relays its Clicked to
        /// TooltipClicked, and BenefitsbuttonPONewLook_Up sends it the up event.
        /// </summary>
        protected ButtonNode _benefitsbuttonPONewLook;
        /// <summary>
        /// Per-slot icon holders. All six use the same id, iconHolder, so the slot node each search
        /// starts from is what tells them apart. Each holder is the second argument to its slot's
        /// BenefitIcon.
        /// </summary>
        protected ContainerNode _iconsStates6iconHolder;
        protected ContainerNode _iconsStates5iconHolder;
        protected ContainerNode _iconsStates4iconHolder;
        protected ContainerNode _iconsStates3iconHolder;
        protected ContainerNode _iconsStates2iconHolder;
        protected ContainerNode _iconsStates1iconHolder;
        protected ContainerNode _iconsStates6pegasusIconTooltip;
        protected ContainerNode _iconsStates5pegasusIconTooltip;
        protected ContainerNode _iconsStates4pegasusIconTooltip;
        protected ContainerNode _iconsStates3pegasusIconTooltip;
        protected ContainerNode _iconsStates2pegasusIconTooltip;
        protected ContainerNode _iconsStates1pegasusIconTooltip;
        /// <summary>
        /// Per-slot notification containers. Each one is passed to its BenefitIcon and is also the
        /// search root for that slot's ticketsAmountTxt, so it has to be assigned before that
        /// lookup runs.
        /// </summary>
        protected ContainerNode _iconsStates6notification;
        protected ContainerNode _iconsStates5notification;
        protected ContainerNode _iconsStates4notification;
        protected ContainerNode _iconsStates3notification;
        protected ContainerNode _iconsStates2notification;
        protected ContainerNode _iconsStates1notification;
        protected ContainerNode _iconsStates6boxIconTooltip;
        protected ContainerNode _iconsStates5boxIconTooltip;
        protected ContainerNode _iconsStates4boxIconTooltip;
        protected ContainerNode _iconsStates3boxIconTooltip;
        protected ContainerNode _iconsStates2boxIconTooltip;
        protected ContainerNode _iconsStates1boxIconTooltip;
        /// <summary>
        /// Per-slot amount-bubble control nodes, whose state machines take hide, little, medium and
        /// long. Each is the search root for its amountBubble text node, and both the control and
        /// its text are handed to the slot's BenefitIcon as its last two node arguments.
        /// </summary>
        protected ControlNode _iconsStates6amountBubbleStates;
        protected ControlNode _iconsStates5amountBubbleStates;
        protected ControlNode _iconsStates4amountBubbleStates;
        protected ControlNode _iconsStates3amountBubbleStates;
        protected ControlNode _iconsStates2amountBubbleStates;
        protected ControlNode _iconsStates1amountBubbleStates;
        /// <summary>
        /// Main text node inside each text-state node. It is passed to BenefitIcon directly after
        /// its parent _statesTxtN.
        /// </summary>
        protected BitmapTextNode _statesTxt6txt;
        protected BitmapTextNode _statesTxt5txt;
        protected BitmapTextNode _statesTxt4txt;
        protected BitmapTextNode _statesTxt3txt;
        protected BitmapTextNode _statesTxt2txt;
        protected BitmapTextNode _statesTxt1txt;
        /// <summary>
        /// Ticket text node inside each text-state node. It is passed to BenefitIcon as the
        /// argument right after the main txt node.
        /// </summary>
        protected BitmapTextNode _statesTxt6ticketTxt;
        protected BitmapTextNode _statesTxt5ticketTxt;
        protected BitmapTextNode _statesTxt4ticketTxt;
        protected BitmapTextNode _statesTxt3ticketTxt;
        protected BitmapTextNode _statesTxt2ticketTxt;
        protected BitmapTextNode _statesTxt1ticketTxt;
        protected BitmapTextNode _statesTxt6extraPickTxt;
        protected BitmapTextNode _statesTxt5extraPickTxt;
        protected BitmapTextNode _statesTxt4extraPickTxt;
        protected BitmapTextNode _statesTxt3extraPickTxt;
        protected BitmapTextNode _statesTxt2extraPickTxt;
        protected BitmapTextNode _statesTxt1extraPickTxt;
        /// <summary>
        /// Tickets-amount text inside each notification. Unlike the other texts, it is a
        /// LayeredBitmap2TextNode rather than a BitmapTextNode. It sits two levels below the slot:
        /// slot, then notification, then this text.
        /// </summary>
        protected LayeredBitmap2TextNode _iconsStates6notificationticketsAmountTxt;
        protected LayeredBitmap2TextNode _iconsStates5notificationticketsAmountTxt;
        protected LayeredBitmap2TextNode _iconsStates4notificationticketsAmountTxt;
        protected LayeredBitmap2TextNode _iconsStates3notificationticketsAmountTxt;
        protected LayeredBitmap2TextNode _iconsStates2notificationticketsAmountTxt;
        protected LayeredBitmap2TextNode _iconsStates1notificationticketsAmountTxt;
        /// <summary>
        /// Text inside each amount bubble. It is found under the bubble's control node, not
        /// directly under the slot.
        /// </summary>
        protected BitmapTextNode _iconsStates6amountBubbleStatesamountBubble;
        protected BitmapTextNode _iconsStates5amountBubbleStatesamountBubble;
        protected BitmapTextNode _iconsStates4amountBubbleStatesamountBubble;
        protected BitmapTextNode _iconsStates3amountBubbleStatesamountBubble;
        protected BitmapTextNode _iconsStates2amountBubbleStatesamountBubble;
        protected BitmapTextNode _iconsStates1amountBubbleStatesamountBubble;

        /// <summary>
        /// Event names passed to StateMachine.SendEvent by the wrapper methods below. Each value is
        /// the exact string handed to a node's state machine, so changing a value changes which
        /// event every node using that constant receives. One constant can serve several kinds of
        /// node: Hide goes both to the amount bubbles and to purchaseBenefits.
        /// </summary>
        public static class States
        {
            /// <summary>
            /// Sent only by BenefitsIconsPONewLookContainer_HideIcons. RenderBenefits picks one of
            /// the count states instead and does not send this one.
            /// </summary>
            public const string HideIcons = "hideIcons"; // To use this state, please, use the constant

            //Number of progress bar icon states:
            public const string N6Icons = "6Icons"; // To use this state, please, use the constant
            /// <summary>
            /// The count constants N1Icons to N6Icons back SetIconsNumberStateActions, whose index
            /// is the count minus one. The identifiers start with N because a C# name cannot begin
            /// with a digit, while the values sent keep the leading digit.
            /// </summary>
            public const string N5Icons = "5Icons"; // To use this state, please, use the constant
            public const string N4Icons = "4Icons"; // To use this state, please, use the constant
            public const string N3Icons = "3Icons"; // To use this state, please, use the constant
            public const string N2Icons = "2Icons"; // To use this state, please, use the constant
            public const string N1Icons = "1Icons"; // To use this state, please, use the constant
            /// <summary>
            /// Benefit-type events for the slot nodes, from StatusPoints down to SnapsBoosters.
            /// Every slot has one wrapper per constant, so adding a type here takes six new
            /// wrappers, one per slot, to keep the wrapper set complete. TimeUnits and TimeUnits2
            /// are separate events with different values.
            /// </summary>
            public const string StatusPoints = "status_points"; // To use this state, please, use the constant
            public const string HyperPower = "hyper_power"; // To use this state, please, use the constant
            public const string Chest = "chest"; // To use this state, please, use the constant
            public const string Mgap = "mgap"; // To use this state, please, use the constant
            public const string Ticket = "ticket"; // To use this state, please, use the constant
            public const string BoostMode = "boost_mode"; // To use this state, please, use the constant
            public const string TimeUnits = "time_units"; // To use this state, please, use the constant
            public const string TimeUnits2 = "time_units_2"; // To use this state, please, use the constant
            public const string ExtraPicks = "extra_picks"; // To use this state, please, use the constant
            public const string SkipMissionCard = "skip_mission_card"; // To use this state, please, use the constant
            public const string ExtraKey = "extra_key"; // To use this state, please, use the constant
            public const string Box = "box"; // To use this state, please, use the constant
            public const string Bar = "bar"; // To use this state, please, use the constant
            public const string TreatPoints = "treatPoints"; // To use this state, please, use the constant
            public const string NewExtraPicks = "newExtraPicks"; // To use this state, please, use the constant
            public const string PetProgressBoost = "petProgressBoost"; // To use this state, please, use the constant
            public const string ExtraWheel = "extraWheel"; // To use this state, please, use the constant
            public const string ExtraBombs = "extraBombs"; // To use this state, please, use the constant
            public const string MegaBombs = "megaBombs"; // To use this state, please, use the constant
            public const string MachineFeatures = "machineFeatures"; // To use this state, please, use the constant
            public const string PromotionWheel = "promotionWheel"; // To use this state, please, use the constant
            public const string CraftingJokerBox = "CraftingJokerBox"; // To use this state, please, use the constant
            public const string ExpressSuperBonus = "ExpressSuperBonus"; // To use this state, please, use the constant
            public const string ExternalBonusGame = "ExternalBonusGame"; // To use this state, please, use the constant
            public const string DigitDash = "digitDash"; // To use this state, please, use the constant
            public const string PetAccessory = "petAccessory"; // To use this state, please, use the constant
            public const string WashMe = "washMe"; // To use this state, please, use the constant
            public const string ScapeBox = "scapeBox"; // To use this state, please, use the constant
            public const string GoldenWheelBonus = "goldenWheelBonus"; // To use this state, please, use the constant
            public const string GamePass = "gamePass"; // To use this state, please, use the constant
            public const string SnapsBoosters = "snapsBoosters"; // To use this state, please, use the constant

            //States of amountBubble:
            public const string Hide = "hide"; // To use this state, please, use the constant
            /// <summary>
            /// Amount-bubble sizes Little, Medium and Long, with Hide above them. The wrappers send
            /// these sizes only to the _iconsStatesNamountBubbleStates nodes, never to the slot
            /// nodes.
            /// </summary>
            public const string Little = "little"; // To use this state, please, use the constant
            public const string Medium = "medium"; // To use this state, please, use the constant
            public const string Long = "long"; // To use this state, please, use the constant

            //States of text icons:
            public const string Txt = "txt"; // To use this state, please, use the constant
            /// <summary>
            /// The star events N0stars to N5stars cover six values, zero through five, while the
            /// rarity events below run from N1rarity to N5rarity with no zero. The stars, the
            /// rarities, Txt, TxtBold, BoostModePic and ExtraPick are sent only to the _statesTxtN
            /// nodes.
            /// </summary>
            public const string N0stars = "0stars"; // To use this state, please, use the constant
            public const string N1stars = "1stars"; // To use this state, please, use the constant
            public const string N2stars = "2stars"; // To use this state, please, use the constant
            public const string N3stars = "3stars"; // To use this state, please, use the constant
            public const string N4stars = "4stars"; // To use this state, please, use the constant
            public const string N5stars = "5stars"; // To use this state, please, use the constant
            public const string TxtBold = "txt_bold"; // To use this state, please, use the constant
            public const string BoostModePic = "boostModePic"; // To use this state, please, use the constant
            public const string ExtraPick = "extraPick"; // To use this state, please, use the constant
            public const string N1rarity = "1rarity"; // To use this state, please, use the constant
            public const string N2rarity = "2rarity"; // To use this state, please, use the constant
            public const string N3rarity = "3rarity"; // To use this state, please, use the constant
            public const string N4rarity = "4rarity"; // To use this state, please, use the constant
            public const string N5rarity = "5rarity"; // To use this state, please, use the constant

            //States of purchaseBenefits:
            public const string Show = "show";

            //States of benefitsbutton:
            public const string Up = "up";
        }

        /// <summary>
        /// Six BenefitIcon wrappers, with Icons[0] for slot 1 through Icons[5] for slot 6. The list
        /// is null until OnInitialize assigns it, so calling RenderBenefits before initialization
        /// fails when it reads Icons[i]. The setter is private, so only this class assigns the
        /// list.
        /// </summary>
        public IList<IBenefitIcon> Icons { get; private set; }
        /// <summary>
        /// Raised with no arguments when _benefitsbuttonPONewLook is clicked. The relay uses
        /// ?.Invoke, so a click with no subscribers does nothing.
        /// </summary>
        public event Action TooltipClicked;

        /// <summary>
        /// Stores only the factory. The node fields stay null until InitializeComponents runs, and
        /// Icons stays null until OnInitialize runs.
        /// </summary>
        public PoBenefitIconsUiControl(AbstractNode root, IBenefitIconsUiControlFactory benefitIconsUiControlFactory) : base(root)
        {
            _benefitIconsUiControlFactory = benefitIconsUiControlFactory;
        }

        /// <summary>
        /// Depends on InitializeComponents having already filled the node fields. It reads the
        /// slot, text and bubble fields to build Icons, so if those fields were still null, every
        /// BenefitIcon would be constructed with null nodes.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The lambda reads TooltipClicked when the click happens, not when it is subscribed.
            // Handlers added to TooltipClicked after initialization are therefore still reached.
            _benefitsbuttonPONewLook.Clicked += () => TooltipClicked?.Invoke();

            // Builds the six wrappers in ascending slot order, the order RenderBenefits relies on
            // when it pairs benefits[i] with Icons[i]. Each BenefitIcon receives, in order: the
            // slot node, its icon holder, the text-state node, its txt and ticketTxt, the
            // notification's ticketsAmountTxt, the notification container, the bubble text, the
            // bubble control and the shared factory. Several of these ten arguments share a type
            // (ControlNode, ContainerNode or BitmapTextNode), so swapping two of them would still
            // compile.
            Icons = new List<IBenefitIcon>
            {
                new BenefitIcon(_iconsStates1, _iconsStates1iconHolder, _statesTxt1, _statesTxt1txt,
                    _statesTxt1ticketTxt, _iconsStates1notificationticketsAmountTxt, _iconsStates1notification,
                    _iconsStates1amountBubbleStatesamountBubble, _iconsStates1amountBubbleStates,
                    _benefitIconsUiControlFactory),
                new BenefitIcon(_iconsStates2, _iconsStates2iconHolder, _statesTxt2, _statesTxt2txt,
                    _statesTxt2ticketTxt, _iconsStates2notificationticketsAmountTxt, _iconsStates2notification,
                    _iconsStates2amountBubbleStatesamountBubble, _iconsStates2amountBubbleStates,
                    _benefitIconsUiControlFactory),
                new BenefitIcon(_iconsStates3, _iconsStates3iconHolder, _statesTxt3, _statesTxt3txt,
                    _statesTxt3ticketTxt, _iconsStates3notificationticketsAmountTxt, _iconsStates3notification,
                    _iconsStates3amountBubbleStatesamountBubble, _iconsStates3amountBubbleStates,
                    _benefitIconsUiControlFactory),
                new BenefitIcon(_iconsStates4, _iconsStates4iconHolder, _statesTxt4, _statesTxt4txt,
                    _statesTxt4ticketTxt, _iconsStates4notificationticketsAmountTxt, _iconsStates4notification,
                    _iconsStates4amountBubbleStatesamountBubble, _iconsStates4amountBubbleStates,
                    _benefitIconsUiControlFactory),
                new BenefitIcon(_iconsStates5, _iconsStates5iconHolder, _statesTxt5, _statesTxt5txt,
                    _statesTxt5ticketTxt, _iconsStates5notificationticketsAmountTxt, _iconsStates5notification,
                    _iconsStates5amountBubbleStatesamountBubble, _iconsStates5amountBubbleStates,
                    _benefitIconsUiControlFactory),
                new BenefitIcon(_iconsStates6, _iconsStates6iconHolder, _statesTxt6, _statesTxt6txt,
                    _statesTxt6ticketTxt, _iconsStates6notificationticketsAmountTxt, _iconsStates6notification,
                    _iconsStates6amountBubbleStatesamountBubble, _iconsStates6amountBubbleStates,
                    _benefitIconsUiControlFactory)
            };
        }

        /// <summary>
        /// This property is expression-bodied, so every read builds a new six-element list;
        /// RenderBenefits reads it twice, once for Count and once for the indexer. Index i selects
        /// the state for i + 1 icons: index 0 sends 1Icons and index 5 sends 6Icons. That is the
        /// reverse of the order in which the count methods are declared below.
        /// </summary>
        public IList<Action> SetIconsNumberStateActions => new List<Action>
        {
            BenefitsIconsPONewLookContainer_1Icons,
            BenefitsIconsPONewLookContainer_2Icons,
            BenefitsIconsPONewLookContainer_3Icons,
            BenefitsIconsPONewLookContainer_4Icons,
            BenefitsIconsPONewLookContainer_5Icons,
            BenefitsIconsPONewLookContainer_6Icons
        };

        /// <summary>
        /// Shows up to six benefits. The count n is min(benefits.Count, min(6, iconsLimit)); the
        /// container gets the n-icon state, and benefits[0..n-1] are applied to Icons[0..n-1] in
        /// order. Benefits past n are dropped, and icons from n onward are not touched by this
        /// call. Preconditions: Icons has been built, benefits holds at least one item, and
        /// iconsLimit is at least 1.
        /// </summary>
        public void RenderBenefits(IList<IBenefitIconState> benefits, int iconsLimit, bool withTitle)
        {
            // Examples: 8 benefits with iconsLimit 4 give min(8, min(6, 4)) = 4, and 3 benefits
            // with iconsLimit 10 give min(3, min(6, 10)) = 3. For 9 benefits with iconsLimit 9,
            // the six available slots cap the result at 6. An empty list or an iconsLimit of 0
            // gives 0, and a negative limit gives a negative count.
            var actualBenefitsNumber = Math.Min(benefits.Count, Math.Min(SetIconsNumberStateActions.Count, iconsLimit));

            // Converts the count to a zero-based index: a count of 4 calls index 3,
            // BenefitsIconsPONewLookContainer_4Icons. A count of 0 or less gives a negative index,
            // and the List indexer rejects it with ArgumentOutOfRangeException before any icon is
            // filled.
            SetIconsNumberStateActions[actualBenefitsNumber - 1]();

            // The count state is sent before this loop, so the container is already in its n-icon
            // state when the first icon is filled.
            for (var i = 0; i < actualBenefitsNumber; i++)
            {
                // Hands Icons[i] to benefits[i].Accept, so what appears in the slot depends on the
                // state object's Accept implementation, not on code in this class. Because
                // benefits and Icons share the index, the first benefit lands in slot 1, the
                // second in slot 2, and so on.
                benefits[i].Accept(Icons[i]);
            }

            // Only the hide path is handled. When withTitle is true, nothing is sent to
            // purchaseBenefits, so it keeps whatever state an earlier call or
            // PurchaseBenefits_Show left it in.
            if (!withTitle)
            {
                PurchaseBenefits_Hide();
            }
        }

        /// <summary>
        /// Sends hideIcons to the container. This method is not among the actions listed in
        /// SetIconsNumberStateActions, so RenderBenefits does not call it.
        /// </summary>
        public void BenefitsIconsPONewLookContainer_HideIcons() {
            _benefitsIconsPONewLookContainer.StateMachine.SendEvent(States.HideIcons);
        }
        /// <summary>
        /// The count methods from 6 down to 1 all target the container, not a slot.
        /// SetIconsNumberStateActions lists them in the reverse, ascending order, so this one is
        /// its last entry, index 5.
        /// </summary>
        public void BenefitsIconsPONewLookContainer_6Icons() {
            _benefitsIconsPONewLookContainer.StateMachine.SendEvent(States.N6Icons);
        }
        public void BenefitsIconsPONewLookContainer_5Icons() {
            _benefitsIconsPONewLookContainer.StateMachine.SendEvent(States.N5Icons);
        }
        public void BenefitsIconsPONewLookContainer_4Icons() {
            _benefitsIconsPONewLookContainer.StateMachine.SendEvent(States.N4Icons);
        }
        public void BenefitsIconsPONewLookContainer_3Icons() {
            _benefitsIconsPONewLookContainer.StateMachine.SendEvent(States.N3Icons);
        }
        public void BenefitsIconsPONewLookContainer_2Icons() {
            _benefitsIconsPONewLookContainer.StateMachine.SendEvent(States.N2Icons);
        }
        public void BenefitsIconsPONewLookContainer_1Icons() {
            // Index 0 of SetIconsNumberStateActions, called when RenderBenefits computes a count
            // of 1.
            _benefitsIconsPONewLookContainer.StateMachine.SendEvent(States.N1Icons);
        }

        /// <summary>
        /// The IconsStates6_ methods each switch slot 6 to ixrolix look. The matching methods
        /// for slots 5 down to 1 follow the same pattern on their own nodes.
        /// </summary>
        public void IconsStates6_StatusPoints() {
            // Sends to _iconsStates6, which Icons[5] wraps; it is the slot filled by the sixth
            // benefit when RenderBenefits shows six.
            _iconsStates6.StateMachine.SendEvent(States.StatusPoints);
        }
        public void IconsStates6_HyperPower() {
            _iconsStates6.StateMachine.SendEvent(States.HyperPower);
        }
        public void IconsStates6_Chest() {
            _iconsStates6.StateMachine.SendEvent(States.Chest);
        }
        public void IconsStates6_Mgap() {
            _iconsStates6.StateMachine.SendEvent(States.Mgap);
        }
        public void IconsStates6_Ticket() {
            _iconsStates6.StateMachine.SendEvent(States.Ticket);
        }
        public void IconsStates6_BoostMode() {
            _iconsStates6.StateMachine.SendEvent(States.BoostMode);
        }
        public void IconsStates6_TimeUnits() {
            _iconsStates6.StateMachine.SendEvent(States.TimeUnits);
        }
        public void IconsStates6_TimeUnits2() {
            _iconsStates6.StateMachine.SendEvent(States.TimeUnits2);
        }
        public void IconsStates6_ExtraPicks() {
            _iconsStates6.StateMachine.SendEvent(States.ExtraPicks);
        }
        public void IconsStates6_SkipMissionCard() {
            _iconsStates6.StateMachine.SendEvent(States.SkipMissionCard);
        }
        public void IconsStates6_ExtraKey() {
            _iconsStates6.StateMachine.SendEvent(States.ExtraKey);
        }
        public void IconsStates6_Box() {
            _iconsStates6.StateMachine.SendEvent(States.Box);
        }
        public void IconsStates6_Bar() {
            _iconsStates6.StateMachine.SendEvent(States.Bar);
        }
        public void IconsStates6_TreatPoints() {
            _iconsStates6.StateMachine.SendEvent(States.TreatPoints);
        }
        public void IconsStates6_NewExtraPicks() {
            _iconsStates6.StateMachine.SendEvent(States.NewExtraPicks);
        }
        public void IconsStates6_PetProgressBoost() {
            _iconsStates6.StateMachine.SendEvent(States.PetProgressBoost);
        }
        public void IconsStates6_ExtraWheel() {
            _iconsStates6.StateMachine.SendEvent(States.ExtraWheel);
        }
        public void IconsStates6_ExtraBombs() {
            _iconsStates6.StateMachine.SendEvent(States.ExtraBombs);
        }
        public void IconsStates6_MegaBombs() {
            _iconsStates6.StateMachine.SendEvent(States.MegaBombs);
        }
        public void IconsStates6_MachineFeatures() {
            _iconsStates6.StateMachine.SendEvent(States.MachineFeatures);
        }
        public void IconsStates6_PromotionWheel() {
            _iconsStates6.StateMachine.SendEvent(States.PromotionWheel);
        }
        public void IconsStates6_CraftingJokerBox() {
            _iconsStates6.StateMachine.SendEvent(States.CraftingJokerBox);
        }
        public void IconsStates6_ExpressSuperBonus() {
            _iconsStates6.StateMachine.SendEvent(States.ExpressSuperBonus);
        }
        public void IconsStates6_ExternalBonusGame() {
            _iconsStates6.StateMachine.SendEvent(States.ExternalBonusGame);
        }
        public void IconsStates6_DigitDash() {
            _iconsStates6.StateMachine.SendEvent(States.DigitDash);
        }
        public void IconsStates6_PetAccessory() {
            _iconsStates6.StateMachine.SendEvent(States.PetAccessory);
        }
        public void IconsStates6_WashMe() {
            _iconsStates6.StateMachine.SendEvent(States.WashMe);
        }
        public void IconsStates6_ScapeBox() {
            _iconsStates6.StateMachine.SendEvent(States.ScapeBox);
        }
        public void IconsStates6_GoldenWheelBonus() {
            _iconsStates6.StateMachine.SendEvent(States.GoldenWheelBonus);
        }
        public void IconsStates6_GamePass() {
            _iconsStates6.StateMachine.SendEvent(States.GamePass);
        }
        public void IconsStates6_SnapsBoosters() {
            _iconsStates6.StateMachine.SendEvent(States.SnapsBoosters);
        }
        /// <summary>
        /// The slot 6 bubble methods target _iconsStates6amountBubbleStates, the child control
        /// found under slot 6, rather than the slot node itself. Hide here is the same constant
        /// that PurchaseBenefits_Hide sends to the title.
        /// </summary>
        public void IconsStates6amountBubbleStates_Hide() {
            _iconsStates6amountBubbleStates.StateMachine.SendEvent(States.Hide);
        }
        public void IconsStates6amountBubbleStates_Little() {
            _iconsStates6amountBubbleStates.StateMachine.SendEvent(States.Little);
        }
        public void IconsStates6amountBubbleStates_Medium() {
            _iconsStates6amountBubbleStates.StateMachine.SendEvent(States.Medium);
        }
        public void IconsStates6amountBubbleStates_Long() {
            _iconsStates6amountBubbleStates.StateMachine.SendEvent(States.Long);
        }
        /// <summary>
        /// Slot 5 methods, sent to _iconsStates5. Icons[4] wraps this slot, and it receives the
        /// fifth benefit whenever RenderBenefits shows five or six.
        /// </summary>
        public void IconsStates5_StatusPoints() {
            _iconsStates5.StateMachine.SendEvent(States.StatusPoints);
        }
        public void IconsStates5_HyperPower() {
            _iconsStates5.StateMachine.SendEvent(States.HyperPower);
        }
        public void IconsStates5_Chest() {
            _iconsStates5.StateMachine.SendEvent(States.Chest);
        }
        public void IconsStates5_Mgap() {
            _iconsStates5.StateMachine.SendEvent(States.Mgap);
        }
        public void IconsStates5_Ticket() {
            _iconsStates5.StateMachine.SendEvent(States.Ticket);
        }
        public void IconsStates5_BoostMode() {
            _iconsStates5.StateMachine.SendEvent(States.BoostMode);
        }
        public void IconsStates5_TimeUnits() {
            _iconsStates5.StateMachine.SendEvent(States.TimeUnits);
        }
        public void IconsStates5_TimeUnits2() {
            _iconsStates5.StateMachine.SendEvent(States.TimeUnits2);
        }
        public void IconsStates5_ExtraPicks() {
            _iconsStates5.StateMachine.SendEvent(States.ExtraPicks);
        }
        public void IconsStates5_SkipMissionCard() {
            _iconsStates5.StateMachine.SendEvent(States.SkipMissionCard);
        }
        public void IconsStates5_ExtraKey() {
            _iconsStates5.StateMachine.SendEvent(States.ExtraKey);
        }
        public void IconsStates5_Box() {
            _iconsStates5.StateMachine.SendEvent(States.Box);
        }
        public void IconsStates5_Bar() {
            _iconsStates5.StateMachine.SendEvent(States.Bar);
        }
        public void IconsStates5_TreatPoints() {
            _iconsStates5.StateMachine.SendEvent(States.TreatPoints);
        }
        public void IconsStates5_NewExtraPicks() {
            _iconsStates5.StateMachine.SendEvent(States.NewExtraPicks);
        }
        public void IconsStates5_PetProgressBoost() {
            _iconsStates5.StateMachine.SendEvent(States.PetProgressBoost);
        }
        public void IconsStates5_ExtraWheel() {
            _iconsStates5.StateMachine.SendEvent(States.ExtraWheel);
        }
        public void IconsStates5_ExtraBombs() {
            _iconsStates5.StateMachine.SendEvent(States.ExtraBombs);
        }
        public void IconsStates5_MegaBombs() {
            _iconsStates5.StateMachine.SendEvent(States.MegaBombs);
        }
        public void IconsStates5_MachineFeatures() {
            _iconsStates5.StateMachine.SendEvent(States.MachineFeatures);
        }
        public void IconsStates5_PromotionWheel() {
            _iconsStates5.StateMachine.SendEvent(States.PromotionWheel);
        }
        public void IconsStates5_CraftingJokerBox() {
            _iconsStates5.StateMachine.SendEvent(States.CraftingJokerBox);
        }
        public void IconsStates5_ExpressSuperBonus() {
            _iconsStates5.StateMachine.SendEvent(States.ExpressSuperBonus);
        }
        public void IconsStates5_ExternalBonusGame() {
            _iconsStates5.StateMachine.SendEvent(States.ExternalBonusGame);
        }
        public void IconsStates5_DigitDash() {
            _iconsStates5.StateMachine.SendEvent(States.DigitDash);
        }
        public void IconsStates5_PetAccessory() {
            _iconsStates5.StateMachine.SendEvent(States.PetAccessory);
        }
        public void IconsStates5_WashMe() {
            _iconsStates5.StateMachine.SendEvent(States.WashMe);
        }
        public void IconsStates5_ScapeBox() {
            _iconsStates5.StateMachine.SendEvent(States.ScapeBox);
        }
        public void IconsStates5_GoldenWheelBonus() {
            _iconsStates5.StateMachine.SendEvent(States.GoldenWheelBonus);
        }
        public void IconsStates5_GamePass() {
            _iconsStates5.StateMachine.SendEvent(States.GamePass);
        }
        public void IconsStates5_SnapsBoosters() {
            _iconsStates5.StateMachine.SendEvent(States.SnapsBoosters);
        }
        /// <summary>
        /// Slot 5 bubble methods: the same four sizes, sent to the bubble control resolved under
        /// slot 5.
        /// </summary>
        public void IconsStates5amountBubbleStates_Hide() {
            _iconsStates5amountBubbleStates.StateMachine.SendEvent(States.Hide);
        }
        public void IconsStates5amountBubbleStates_Little() {
            _iconsStates5amountBubbleStates.StateMachine.SendEvent(States.Little);
        }
        public void IconsStates5amountBubbleStates_Medium() {
            _iconsStates5amountBubbleStates.StateMachine.SendEvent(States.Medium);
        }
        public void IconsStates5amountBubbleStates_Long() {
            _iconsStates5amountBubbleStates.StateMachine.SendEvent(States.Long);
        }
        /// <summary>
        /// Slot 4 methods, sent to _iconsStates4. Icons[3] wraps this slot, and it is filled
        /// whenever the computed count is 4 or more.
        /// </summary>
        public void IconsStates4_StatusPoints() {
            _iconsStates4.StateMachine.SendEvent(States.StatusPoints);
        }
        public void IconsStates4_HyperPower() {
            _iconsStates4.StateMachine.SendEvent(States.HyperPower);
        }
        public void IconsStates4_Chest() {
            _iconsStates4.StateMachine.SendEvent(States.Chest);
        }
        public void IconsStates4_Mgap() {
            _iconsStates4.StateMachine.SendEvent(States.Mgap);
        }
        public void IconsStates4_Ticket() {
            _iconsStates4.StateMachine.SendEvent(States.Ticket);
        }
        public void IconsStates4_BoostMode() {
            _iconsStates4.StateMachine.SendEvent(States.BoostMode);
        }
        public void IconsStates4_TimeUnits() {
            _iconsStates4.StateMachine.SendEvent(States.TimeUnits);
        }
        public void IconsStates4_TimeUnits2() {
            _iconsStates4.StateMachine.SendEvent(States.TimeUnits2);
        }
        public void IconsStates4_ExtraPicks() {
            _iconsStates4.StateMachine.SendEvent(States.ExtraPicks);
        }
        public void IconsStates4_SkipMissionCard() {
            _iconsStates4.StateMachine.SendEvent(States.SkipMissionCard);
        }
        public void IconsStates4_ExtraKey() {
            _iconsStates4.StateMachine.SendEvent(States.ExtraKey);
        }
        public void IconsStates4_Box() {
            _iconsStates4.StateMachine.SendEvent(States.Box);
        }
        public void IconsStates4_Bar() {
            _iconsStates4.StateMachine.SendEvent(States.Bar);
        }
        public void IconsStates4_TreatPoints() {
            _iconsStates4.StateMachine.SendEvent(States.TreatPoints);
        }
        public void IconsStates4_NewExtraPicks() {
            _iconsStates4.StateMachine.SendEvent(States.NewExtraPicks);
        }
        public void IconsStates4_PetProgressBoost() {
            _iconsStates4.StateMachine.SendEvent(States.PetProgressBoost);
        }
        public void IconsStates4_ExtraWheel() {
            _iconsStates4.StateMachine.SendEvent(States.ExtraWheel);
        }
        public void IconsStates4_ExtraBombs() {
            _iconsStates4.StateMachine.SendEvent(States.ExtraBombs);
        }
        public void IconsStates4_MegaBombs() {
            _iconsStates4.StateMachine.SendEvent(States.MegaBombs);
        }
        public void IconsStates4_MachineFeatures() {
            _iconsStates4.StateMachine.SendEvent(States.MachineFeatures);
        }
        public void IconsStates4_PromotionWheel() {
            _iconsStates4.StateMachine.SendEvent(States.PromotionWheel);
        }
        public void IconsStates4_CraftingJokerBox() {
            _iconsStates4.StateMachine.SendEvent(States.CraftingJokerBox);
        }
        public void IconsStates4_ExpressSuperBonus() {
            _iconsStates4.StateMachine.SendEvent(States.ExpressSuperBonus);
        }
        public void IconsStates4_ExternalBonusGame() {
            _iconsStates4.StateMachine.SendEvent(States.ExternalBonusGame);
        }
        public void IconsStates4_DigitDash() {
            _iconsStates4.StateMachine.SendEvent(States.DigitDash);
        }
        public void IconsStates4_PetAccessory() {
            _iconsStates4.StateMachine.SendEvent(States.PetAccessory);
        }
        public void IconsStates4_WashMe() {
            _iconsStates4.StateMachine.SendEvent(States.WashMe);
        }
        public void IconsStates4_ScapeBox() {
            _iconsStates4.StateMachine.SendEvent(States.ScapeBox);
        }
        public void IconsStates4_GoldenWheelBonus() {
            _iconsStates4.StateMachine.SendEvent(States.GoldenWheelBonus);
        }
        public void IconsStates4_GamePass() {
            _iconsStates4.StateMachine.SendEvent(States.GamePass);
        }
        public void IconsStates4_SnapsBoosters() {
            _iconsStates4.StateMachine.SendEvent(States.SnapsBoosters);
        }
        /// <summary>
        /// Slot 4 bubble methods, sent to the amountBubbleStates control found under slot 4.
        /// </summary>
        public void IconsStates4amountBubbleStates_Hide() {
            _iconsStates4amountBubbleStates.StateMachine.SendEvent(States.Hide);
        }
        public void IconsStates4amountBubbleStates_Little() {
            _iconsStates4amountBubbleStates.StateMachine.SendEvent(States.Little);
        }
        public void IconsStates4amountBubbleStates_Medium() {
            _iconsStates4amountBubbleStates.StateMachine.SendEvent(States.Medium);
        }
        public void IconsStates4amountBubbleStates_Long() {
            _iconsStates4amountBubbleStates.StateMachine.SendEvent(States.Long);
        }
        /// <summary>
        /// Slot 3 methods, sent to _iconsStates3. Icons[2] wraps this slot, and it is filled
        /// whenever the computed count is 3 or more.
        /// </summary>
        public void IconsStates3_StatusPoints() {
            _iconsStates3.StateMachine.SendEvent(States.StatusPoints);
        }
        public void IconsStates3_HyperPower() {
            _iconsStates3.StateMachine.SendEvent(States.HyperPower);
        }
        public void IconsStates3_Chest() {
            _iconsStates3.StateMachine.SendEvent(States.Chest);
        }
        public void IconsStates3_Mgap() {
            _iconsStates3.StateMachine.SendEvent(States.Mgap);
        }
        public void IconsStates3_Ticket() {
            _iconsStates3.StateMachine.SendEvent(States.Ticket);
        }
        public void IconsStates3_BoostMode() {
            _iconsStates3.StateMachine.SendEvent(States.BoostMode);
        }
        public void IconsStates3_TimeUnits() {
            _iconsStates3.StateMachine.SendEvent(States.TimeUnits);
        }
        public void IconsStates3_TimeUnits2() {
            _iconsStates3.StateMachine.SendEvent(States.TimeUnits2);
        }
        public void IconsStates3_ExtraPicks() {
            _iconsStates3.StateMachine.SendEvent(States.ExtraPicks);
        }
        public void IconsStates3_SkipMissionCard() {
            _iconsStates3.StateMachine.SendEvent(States.SkipMissionCard);
        }
        public void IconsStates3_ExtraKey() {
            _iconsStates3.StateMachine.SendEvent(States.ExtraKey);
        }
        public void IconsStates3_Box() {
            _iconsStates3.StateMachine.SendEvent(States.Box);
        }
        public void IconsStates3_Bar() {
            _iconsStates3.StateMachine.SendEvent(States.Bar);
        }
        public void IconsStates3_TreatPoints() {
            _iconsStates3.StateMachine.SendEvent(States.TreatPoints);
        }
        public void IconsStates3_NewExtraPicks() {
            _iconsStates3.StateMachine.SendEvent(States.NewExtraPicks);
        }
        public void IconsStates3_PetProgressBoost() {
            _iconsStates3.StateMachine.SendEvent(States.PetProgressBoost);
        }
        public void IconsStates3_ExtraWheel() {
            _iconsStates3.StateMachine.SendEvent(States.ExtraWheel);
        }
        public void IconsStates3_ExtraBombs() {
            _iconsStates3.StateMachine.SendEvent(States.ExtraBombs);
        }
        public void IconsStates3_MegaBombs() {
            _iconsStates3.StateMachine.SendEvent(States.MegaBombs);
        }
        public void IconsStates3_MachineFeatures() {
            _iconsStates3.StateMachine.SendEvent(States.MachineFeatures);
        }
        public void IconsStates3_PromotionWheel() {
            _iconsStates3.StateMachine.SendEvent(States.PromotionWheel);
        }
        public void IconsStates3_CraftingJokerBox() {
            _iconsStates3.StateMachine.SendEvent(States.CraftingJokerBox);
        }
        public void IconsStates3_ExpressSuperBonus() {
            _iconsStates3.StateMachine.SendEvent(States.ExpressSuperBonus);
        }
        public void IconsStates3_ExternalBonusGame() {
            _iconsStates3.StateMachine.SendEvent(States.ExternalBonusGame);
        }
        public void IconsStates3_DigitDash() {
            _iconsStates3.StateMachine.SendEvent(States.DigitDash);
        }
        public void IconsStates3_PetAccessory() {
            _iconsStates3.StateMachine.SendEvent(States.PetAccessory);
        }
        public void IconsStates3_WashMe() {
            _iconsStates3.StateMachine.SendEvent(States.WashMe);
        }
        public void IconsStates3_ScapeBox() {
            _iconsStates3.StateMachine.SendEvent(States.ScapeBox);
        }
        public void IconsStates3_GoldenWheelBonus() {
            _iconsStates3.StateMachine.SendEvent(States.GoldenWheelBonus);
        }
        public void IconsStates3_GamePass() {
            _iconsStates3.StateMachine.SendEvent(States.GamePass);
        }
        public void IconsStates3_SnapsBoosters() {
            _iconsStates3.StateMachine.SendEvent(States.SnapsBoosters);
        }
        /// <summary>
        /// Slot 3 bubble methods, sent to the amountBubbleStates control found under slot 3.
        /// </summary>
        public void IconsStates3amountBubbleStates_Hide() {
            _iconsStates3amountBubbleStates.StateMachine.SendEvent(States.Hide);
        }
        public void IconsStates3amountBubbleStates_Little() {
            _iconsStates3amountBubbleStates.StateMachine.SendEvent(States.Little);
        }
        public void IconsStates3amountBubbleStates_Medium() {
            _iconsStates3amountBubbleStates.StateMachine.SendEvent(States.Medium);
        }
        public void IconsStates3amountBubbleStates_Long() {
            _iconsStates3amountBubbleStates.StateMachine.SendEvent(States.Long);
        }
        /// <summary>
        /// Slot 2 methods, sent to _iconsStates2. Icons[1] wraps this slot, and it is filled
        /// whenever the computed count is 2 or more.
        /// </summary>
        public void IconsStates2_StatusPoints() {
            _iconsStates2.StateMachine.SendEvent(States.StatusPoints);
        }
        public void IconsStates2_HyperPower() {
            _iconsStates2.StateMachine.SendEvent(States.HyperPower);
        }
        public void IconsStates2_Chest() {
            _iconsStates2.StateMachine.SendEvent(States.Chest);
        }
        public void IconsStates2_Mgap() {
            _iconsStates2.StateMachine.SendEvent(States.Mgap);
        }
        public void IconsStates2_Ticket() {
            _iconsStates2.StateMachine.SendEvent(States.Ticket);
        }
        public void IconsStates2_BoostMode() {
            _iconsStates2.StateMachine.SendEvent(States.BoostMode);
        }
        public void IconsStates2_TimeUnits() {
            _iconsStates2.StateMachine.SendEvent(States.TimeUnits);
        }
        public void IconsStates2_TimeUnits2() {
            _iconsStates2.StateMachine.SendEvent(States.TimeUnits2);
        }
        public void IconsStates2_ExtraPicks() {
            _iconsStates2.StateMachine.SendEvent(States.ExtraPicks);
        }
        public void IconsStates2_SkipMissionCard() {
            _iconsStates2.StateMachine.SendEvent(States.SkipMissionCard);
        }
        public void IconsStates2_ExtraKey() {
            _iconsStates2.StateMachine.SendEvent(States.ExtraKey);
        }
        public void IconsStates2_Box() {
            _iconsStates2.StateMachine.SendEvent(States.Box);
        }
        public void IconsStates2_Bar() {
            _iconsStates2.StateMachine.SendEvent(States.Bar);
        }
        public void IconsStates2_TreatPoints() {
            _iconsStates2.StateMachine.SendEvent(States.TreatPoints);
        }
        public void IconsStates2_NewExtraPicks() {
            _iconsStates2.StateMachine.SendEvent(States.NewExtraPicks);
        }
        public void IconsStates2_PetProgressBoost() {
            _iconsStates2.StateMachine.SendEvent(States.PetProgressBoost);
        }
        public void IconsStates2_ExtraWheel() {
            _iconsStates2.StateMachine.SendEvent(States.ExtraWheel);
        }
        public void IconsStates2_ExtraBombs() {
            _iconsStates2.StateMachine.SendEvent(States.ExtraBombs);
        }
        public void IconsStates2_MegaBombs() {
            _iconsStates2.StateMachine.SendEvent(States.MegaBombs);
        }
        public void IconsStates2_MachineFeatures() {
            _iconsStates2.StateMachine.SendEvent(States.MachineFeatures);
        }
        public void IconsStates2_PromotionWheel() {
            _iconsStates2.StateMachine.SendEvent(States.PromotionWheel);
        }
        public void IconsStates2_CraftingJokerBox() {
            _iconsStates2.StateMachine.SendEvent(States.CraftingJokerBox);
        }
        public void IconsStates2_ExpressSuperBonus() {
            _iconsStates2.StateMachine.SendEvent(States.ExpressSuperBonus);
        }
        public void IconsStates2_ExternalBonusGame() {
            _iconsStates2.StateMachine.SendEvent(States.ExternalBonusGame);
        }
        public void IconsStates2_DigitDash() {
            _iconsStates2.StateMachine.SendEvent(States.DigitDash);
        }
        public void IconsStates2_PetAccessory() {
            _iconsStates2.StateMachine.SendEvent(States.PetAccessory);
        }
        public void IconsStates2_WashMe() {
            _iconsStates2.StateMachine.SendEvent(States.WashMe);
        }
        public void IconsStates2_ScapeBox() {
            _iconsStates2.StateMachine.SendEvent(States.ScapeBox);
        }
        public void IconsStates2_GoldenWheelBonus() {
            _iconsStates2.StateMachine.SendEvent(States.GoldenWheelBonus);
        }
        public void IconsStates2_GamePass() {
            _iconsStates2.StateMachine.SendEvent(States.GamePass);
        }
        public void IconsStates2_SnapsBoosters() {
            _iconsStates2.StateMachine.SendEvent(States.SnapsBoosters);
        }
        /// <summary>
        /// Slot 2 bubble methods, sent to the amountBubbleStates control found under slot 2.
        /// </summary>
        public void IconsStates2amountBubbleStates_Hide() {
            _iconsStates2amountBubbleStates.StateMachine.SendEvent(States.Hide);
        }
        public void IconsStates2amountBubbleStates_Little() {
            _iconsStates2amountBubbleStates.StateMachine.SendEvent(States.Little);
        }
        public void IconsStates2amountBubbleStates_Medium() {
            _iconsStates2amountBubbleStates.StateMachine.SendEvent(States.Medium);
        }
        public void IconsStates2amountBubbleStates_Long() {
            _iconsStates2amountBubbleStates.StateMachine.SendEvent(States.Long);
        }
        /// <summary>
        /// Slot 1 methods, sent to _iconsStates1. Icons[0] wraps this slot, and it receives
        /// benefits[0] in every RenderBenefits call that gets past the count check.
        /// </summary>
        public void IconsStates1_StatusPoints() {
            _iconsStates1.StateMachine.SendEvent(States.StatusPoints);
        }
        public void IconsStates1_HyperPower() {
            _iconsStates1.StateMachine.SendEvent(States.HyperPower);
        }
        public void IconsStates1_Chest() {
            _iconsStates1.StateMachine.SendEvent(States.Chest);
        }
        public void IconsStates1_Mgap() {
            _iconsStates1.StateMachine.SendEvent(States.Mgap);
        }
        public void IconsStates1_Ticket() {
            _iconsStates1.StateMachine.SendEvent(States.Ticket);
        }
        public void IconsStates1_BoostMode() {
            _iconsStates1.StateMachine.SendEvent(States.BoostMode);
        }
        public void IconsStates1_TimeUnits() {
            _iconsStates1.StateMachine.SendEvent(States.TimeUnits);
        }
        public void IconsStates1_TimeUnits2() {
            _iconsStates1.StateMachine.SendEvent(States.TimeUnits2);
        }
        public void IconsStates1_ExtraPicks() {
            _iconsStates1.StateMachine.SendEvent(States.ExtraPicks);
        }
        public void IconsStates1_SkipMissionCard() {
            _iconsStates1.StateMachine.SendEvent(States.SkipMissionCard);
        }
        public void IconsStates1_ExtraKey() {
            _iconsStates1.StateMachine.SendEvent(States.ExtraKey);
        }
        public void IconsStates1_Box() {
            _iconsStates1.StateMachine.SendEvent(States.Box);
        }
        public void IconsStates1_Bar() {
            _iconsStates1.StateMachine.SendEvent(States.Bar);
        }
        public void IconsStates1_TreatPoints() {
            _iconsStates1.StateMachine.SendEvent(States.TreatPoints);
        }
        public void IconsStates1_NewExtraPicks() {
            _iconsStates1.StateMachine.SendEvent(States.NewExtraPicks);
        }
        public void IconsStates1_PetProgressBoost() {
            _iconsStates1.StateMachine.SendEvent(States.PetProgressBoost);
        }
        public void IconsStates1_ExtraWheel() {
            _iconsStates1.StateMachine.SendEvent(States.ExtraWheel);
        }
        public void IconsStates1_ExtraBombs() {
            _iconsStates1.StateMachine.SendEvent(States.ExtraBombs);
        }
        public void IconsStates1_MegaBombs() {
            _iconsStates1.StateMachine.SendEvent(States.MegaBombs);
        }
        public void IconsStates1_MachineFeatures() {
            _iconsStates1.StateMachine.SendEvent(States.MachineFeatures);
        }
        public void IconsStates1_PromotionWheel() {
            _iconsStates1.StateMachine.SendEvent(States.PromotionWheel);
        }
        public void IconsStates1_CraftingJokerBox() {
            _iconsStates1.StateMachine.SendEvent(States.CraftingJokerBox);
        }
        public void IconsStates1_ExpressSuperBonus() {
            _iconsStates1.StateMachine.SendEvent(States.ExpressSuperBonus);
        }
        public void IconsStates1_ExternalBonusGame() {
            _iconsStates1.StateMachine.SendEvent(States.ExternalBonusGame);
        }
        public void IconsStates1_DigitDash() {
            _iconsStates1.StateMachine.SendEvent(States.DigitDash);
        }
        public void IconsStates1_PetAccessory() {
            _iconsStates1.StateMachine.SendEvent(States.PetAccessory);
        }
        public void IconsStates1_WashMe() {
            _iconsStates1.StateMachine.SendEvent(States.WashMe);
        }
        public void IconsStates1_ScapeBox() {
            _iconsStates1.StateMachine.SendEvent(States.ScapeBox);
        }
        public void IconsStates1_GoldenWheelBonus() {
            _iconsStates1.StateMachine.SendEvent(States.GoldenWheelBonus);
        }
        public void IconsStates1_GamePass() {
            _iconsStates1.StateMachine.SendEvent(States.GamePass);
        }
        public void IconsStates1_SnapsBoosters() {
            _iconsStates1.StateMachine.SendEvent(States.SnapsBoosters);
        }
        /// <summary>
        /// Slot 1 bubble methods, sent to the amountBubbleStates control found under slot 1.
        /// </summary>
        public void IconsStates1amountBubbleStates_Hide() {
            _iconsStates1amountBubbleStates.StateMachine.SendEvent(States.Hide);
        }
        public void IconsStates1amountBubbleStates_Little() {
            _iconsStates1amountBubbleStates.StateMachine.SendEvent(States.Little);
        }
        public void IconsStates1amountBubbleStates_Medium() {
            _iconsStates1amountBubbleStates.StateMachine.SendEvent(States.Medium);
        }
        public void IconsStates1amountBubbleStates_Long() {
            _iconsStates1amountBubbleStates.StateMachine.SendEvent(States.Long);
        }

        /// <summary>
        /// The slot 6 text-state methods target _statesTxt6, which sits beside _iconsStates6 under
        /// the container rather than inside it. That node is the third argument to the slot 6
        /// BenefitIcon.
        /// </summary>
        public void StatesTxt6_Txt() {
            _statesTxt6.StateMachine.SendEvent(States.Txt);
        }
        /// <summary>
        /// The star group starts at 0stars. The rarity group further down starts at 1rarity and has
        /// no zero member.
        /// </summary>
        public void StatesTxt6_0stars() {
            _statesTxt6.StateMachine.SendEvent(States.N0stars);
        }
        public void StatesTxt6_1stars() {
            _statesTxt6.StateMachine.SendEvent(States.N1stars);
        }
        public void StatesTxt6_2stars() {
            _statesTxt6.StateMachine.SendEvent(States.N2stars);
        }
        public void StatesTxt6_3stars() {
            _statesTxt6.StateMachine.SendEvent(States.N3stars);
        }
        public void StatesTxt6_4stars() {
            _statesTxt6.StateMachine.SendEvent(States.N4stars);
        }
        public void StatesTxt6_5stars() {
            _statesTxt6.StateMachine.SendEvent(States.N5stars);
        }
        public void StatesTxt6_TxtBold() {
            _statesTxt6.StateMachine.SendEvent(States.TxtBold);
        }
        public void StatesTxt6_BoostModePic() {
            _statesTxt6.StateMachine.SendEvent(States.BoostModePic);
        }
        public void StatesTxt6_ExtraPick() {
            _statesTxt6.StateMachine.SendEvent(States.ExtraPick);
        }
        /// <summary>
        /// Rarity events go to the same text-state node as the stars and txt events, so a rarity
        /// event and a star event both target the same state machine.
        /// </summary>
        public void StatesTxt6_1rarity() {
            _statesTxt6.StateMachine.SendEvent(States.N1rarity);
        }
        public void StatesTxt6_2rarity() {
            _statesTxt6.StateMachine.SendEvent(States.N2rarity);
        }
        public void StatesTxt6_3rarity() {
            _statesTxt6.StateMachine.SendEvent(States.N3rarity);
        }
        public void StatesTxt6_4rarity() {
            _statesTxt6.StateMachine.SendEvent(States.N4rarity);
        }
        public void StatesTxt6_5rarity() {
            _statesTxt6.StateMachine.SendEvent(States.N5rarity);
        }
        /// <summary>
        /// Slot 5 text-state methods, sent to _statesTxt5. That node is passed with its txt and
        /// ticketTxt children to the BenefitIcon at Icons[4].
        /// </summary>
        public void StatesTxt5_Txt() {
            _statesTxt5.StateMachine.SendEvent(States.Txt);
        }
        public void StatesTxt5_0stars() {
            _statesTxt5.StateMachine.SendEvent(States.N0stars);
        }
        public void StatesTxt5_1stars() {
            _statesTxt5.StateMachine.SendEvent(States.N1stars);
        }
        public void StatesTxt5_2stars() {
            _statesTxt5.StateMachine.SendEvent(States.N2stars);
        }
        public void StatesTxt5_3stars() {
            _statesTxt5.StateMachine.SendEvent(States.N3stars);
        }
        public void StatesTxt5_4stars() {
            _statesTxt5.StateMachine.SendEvent(States.N4stars);
        }
        public void StatesTxt5_5stars() {
            _statesTxt5.StateMachine.SendEvent(States.N5stars);
        }
        public void StatesTxt5_TxtBold() {
            _statesTxt5.StateMachine.SendEvent(States.TxtBold);
        }
        public void StatesTxt5_BoostModePic() {
            _statesTxt5.StateMachine.SendEvent(States.BoostModePic);
        }
        public void StatesTxt5_ExtraPick() {
            _statesTxt5.StateMachine.SendEvent(States.ExtraPick);
        }
        public void StatesTxt5_1rarity() {
            _statesTxt5.StateMachine.SendEvent(States.N1rarity);
        }
        public void StatesTxt5_2rarity() {
            _statesTxt5.StateMachine.SendEvent(States.N2rarity);
        }
        public void StatesTxt5_3rarity() {
            _statesTxt5.StateMachine.SendEvent(States.N3rarity);
        }
        public void StatesTxt5_4rarity() {
            _statesTxt5.StateMachine.SendEvent(States.N4rarity);
        }
        public void StatesTxt5_5rarity() {
            _statesTxt5.StateMachine.SendEvent(States.N5rarity);
        }
        /// <summary>
        /// Slot 4 text-state methods, sent to _statesTxt4. That node belongs to the BenefitIcon at
        /// Icons[3].
        /// </summary>
        public void StatesTxt4_Txt() {
            _statesTxt4.StateMachine.SendEvent(States.Txt);
        }
        public void StatesTxt4_0stars() {
            _statesTxt4.StateMachine.SendEvent(States.N0stars);
        }
        public void StatesTxt4_1stars() {
            _statesTxt4.StateMachine.SendEvent(States.N1stars);
        }
        public void StatesTxt4_2stars() {
            _statesTxt4.StateMachine.SendEvent(States.N2stars);
        }
        public void StatesTxt4_3stars() {
            _statesTxt4.StateMachine.SendEvent(States.N3stars);
        }
        public void StatesTxt4_4stars() {
            _statesTxt4.StateMachine.SendEvent(States.N4stars);
        }
        public void StatesTxt4_5stars() {
            _statesTxt4.StateMachine.SendEvent(States.N5stars);
        }
        public void StatesTxt4_TxtBold() {
            _statesTxt4.StateMachine.SendEvent(States.TxtBold);
        }
        public void StatesTxt4_BoostModePic() {
            _statesTxt4.StateMachine.SendEvent(States.BoostModePic);
        }
        public void StatesTxt4_ExtraPick() {
            _statesTxt4.StateMachine.SendEvent(States.ExtraPick);
        }
        public void StatesTxt4_1rarity() {
            _statesTxt4.StateMachine.SendEvent(States.N1rarity);
        }
        public void StatesTxt4_2rarity() {
            _statesTxt4.StateMachine.SendEvent(States.N2rarity);
        }
        public void StatesTxt4_3rarity() {
            _statesTxt4.StateMachine.SendEvent(States.N3rarity);
        }
        public void StatesTxt4_4rarity() {
            _statesTxt4.StateMachine.SendEvent(States.N4rarity);
        }
        public void StatesTxt4_5rarity() {
            _statesTxt4.StateMachine.SendEvent(States.N5rarity);
        }
        /// <summary>
        /// Slot 3 text-state methods, sent to _statesTxt3. That node belongs to the BenefitIcon at
        /// Icons[2].
        /// </summary>
        public void StatesTxt3_Txt() {
            _statesTxt3.StateMachine.SendEvent(States.Txt);
        }
        public void StatesTxt3_0stars() {
            _statesTxt3.StateMachine.SendEvent(States.N0stars);
        }
        public void StatesTxt3_1stars() {
            _statesTxt3.StateMachine.SendEvent(States.N1stars);
        }
        public void StatesTxt3_2stars() {
            _statesTxt3.StateMachine.SendEvent(States.N2stars);
        }
        public void StatesTxt3_3stars() {
            _statesTxt3.StateMachine.SendEvent(States.N3stars);
        }
        public void StatesTxt3_4stars() {
            _statesTxt3.StateMachine.SendEvent(States.N4stars);
        }
        public void StatesTxt3_5stars() {
            _statesTxt3.StateMachine.SendEvent(States.N5stars);
        }
        public void StatesTxt3_TxtBold() {
            _statesTxt3.StateMachine.SendEvent(States.TxtBold);
        }
        public void StatesTxt3_BoostModePic() {
            _statesTxt3.StateMachine.SendEvent(States.BoostModePic);
        }
        public void StatesTxt3_ExtraPick() {
            _statesTxt3.StateMachine.SendEvent(States.ExtraPick);
        }
        public void StatesTxt3_1rarity() {
            _statesTxt3.StateMachine.SendEvent(States.N1rarity);
        }
        public void StatesTxt3_2rarity() {
            _statesTxt3.StateMachine.SendEvent(States.N2rarity);
        }
        public void StatesTxt3_3rarity() {
            _statesTxt3.StateMachine.SendEvent(States.N3rarity);
        }
        public void StatesTxt3_4rarity() {
            _statesTxt3.StateMachine.SendEvent(States.N4rarity);
        }
        public void StatesTxt3_5rarity() {
            _statesTxt3.StateMachine.SendEvent(States.N5rarity);
        }
        /// <summary>
        /// Slot 2 text-state methods, sent to _statesTxt2. That node belongs to the BenefitIcon at
        /// Icons[1].
        /// </summary>
        public void StatesTxt2_Txt() {
            _statesTxt2.StateMachine.SendEvent(States.Txt);
        }
        public void StatesTxt2_0stars() {
            _statesTxt2.StateMachine.SendEvent(States.N0stars);
        }
        public void StatesTxt2_1stars() {
            _statesTxt2.StateMachine.SendEvent(States.N1stars);
        }
        public void StatesTxt2_2stars() {
            _statesTxt2.StateMachine.SendEvent(States.N2stars);
        }
        public void StatesTxt2_3stars() {
            _statesTxt2.StateMachine.SendEvent(States.N3stars);
        }
        public void StatesTxt2_4stars() {
            _statesTxt2.StateMachine.SendEvent(States.N4stars);
        }
        public void StatesTxt2_5stars() {
            _statesTxt2.StateMachine.SendEvent(States.N5stars);
        }
        public void StatesTxt2_TxtBold() {
            _statesTxt2.StateMachine.SendEvent(States.TxtBold);
        }
        public void StatesTxt2_BoostModePic() {
            _statesTxt2.StateMachine.SendEvent(States.BoostModePic);
        }
        public void StatesTxt2_ExtraPick() {
            _statesTxt2.StateMachine.SendEvent(States.ExtraPick);
        }
        public void StatesTxt2_1rarity() {
            _statesTxt2.StateMachine.SendEvent(States.N1rarity);
        }
        public void StatesTxt2_2rarity() {
            _statesTxt2.StateMachine.SendEvent(States.N2rarity);
        }
        public void StatesTxt2_3rarity() {
            _statesTxt2.StateMachine.SendEvent(States.N3rarity);
        }
        public void StatesTxt2_4rarity() {
            _statesTxt2.StateMachine.SendEvent(States.N4rarity);
        }
        public void StatesTxt2_5rarity() {
            _statesTxt2.StateMachine.SendEvent(States.N5rarity);
        }
        /// <summary>
        /// Slot 1 text-state methods, sent to _statesTxt1. That node belongs to the BenefitIcon at
        /// Icons[0], the first one RenderBenefits fills.
        /// </summary>
        public void StatesTxt1_Txt() {
            _statesTxt1.StateMachine.SendEvent(States.Txt);
        }
        public void StatesTxt1_0stars() {
            _statesTxt1.StateMachine.SendEvent(States.N0stars);
        }
        public void StatesTxt1_1stars() {
            _statesTxt1.StateMachine.SendEvent(States.N1stars);
        }
        public void StatesTxt1_2stars() {
            _statesTxt1.StateMachine.SendEvent(States.N2stars);
        }
        public void StatesTxt1_3stars() {
            _statesTxt1.StateMachine.SendEvent(States.N3stars);
        }
        public void StatesTxt1_4stars() {
            _statesTxt1.StateMachine.SendEvent(States.N4stars);
        }
        public void StatesTxt1_5stars() {
            _statesTxt1.StateMachine.SendEvent(States.N5stars);
        }
        public void StatesTxt1_TxtBold() {
            _statesTxt1.StateMachine.SendEvent(States.TxtBold);
        }
        public void StatesTxt1_BoostModePic() {
            _statesTxt1.StateMachine.SendEvent(States.BoostModePic);
        }
        public void StatesTxt1_ExtraPick() {
            _statesTxt1.StateMachine.SendEvent(States.ExtraPick);
        }
        public void StatesTxt1_1rarity() {
            _statesTxt1.StateMachine.SendEvent(States.N1rarity);
        }
        public void StatesTxt1_2rarity() {
            _statesTxt1.StateMachine.SendEvent(States.N2rarity);
        }
        public void StatesTxt1_3rarity() {
            _statesTxt1.StateMachine.SendEvent(States.N3rarity);
        }
        public void StatesTxt1_4rarity() {
            _statesTxt1.StateMachine.SendEvent(States.N4rarity);
        }
        public void StatesTxt1_5rarity() {
            _statesTxt1.StateMachine.SendEvent(States.N5rarity);
        }

        /// <summary>
        /// The only method that sends show to the title. RenderBenefits does not call it, so after
        /// a render without a title, the title stays in its hide state until something sends show.
        /// </summary>
        public void PurchaseBenefits_Show() {
            _purchaseBenefits.StateMachine.SendEvent(States.Show);
        }
        /// <summary>
        /// Sends the shared hide constant, the same value the amount-bubble Hide methods send.
        /// RenderBenefits makes this call when withTitle is false.
        /// </summary>
        public void PurchaseBenefits_Hide() {
            _purchaseBenefits.StateMachine.SendEvent(States.Hide);
        }

        /// <summary>
        /// Sends up to the button node, the same node whose Clicked event OnInitialize relays.
        /// </summary>
        public void BenefitsbuttonPONewLook_Up() {
            _benefitsbuttonPONewLook.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// Resolves every node field from the top down. First the container from _sceneObject, then
        /// the container's direct children, then the children of each slot and text-state node, and
        /// last the texts nested in notifications and bubbles. Each group searches under fields set
        /// by an earlier group, so reordering these lines can make a search start from a parent
        /// that is still null.
        /// </summary>
        protected override void InitializeComponents()
        {
            // The only search rooted at _sceneObject; every other node is searched for under this
            // container or its descendants.
            _benefitsIconsPONewLookContainer = _sceneObject.FindById<ControlNode>("benefitsIconsPONewLookContainer");
            // Copy these ids exactly: the slot ids start with an upper-case I, while the
            // text-state ids below start with a lower-case s.
            _iconsStates6 = _benefitsIconsPONewLookContainer.FindById<ControlNode>("IconsStates6");
            _iconsStates5 = _benefitsIconsPONewLookContainer.FindById<ControlNode>("IconsStates5");
            _iconsStates4 = _benefitsIconsPONewLookContainer.FindById<ControlNode>("IconsStates4");
            _iconsStates3 = _benefitsIconsPONewLookContainer.FindById<ControlNode>("IconsStates3");
            _iconsStates2 = _benefitsIconsPONewLookContainer.FindById<ControlNode>("IconsStates2");
            _iconsStates1 = _benefitsIconsPONewLookContainer.FindById<ControlNode>("IconsStates1");
            _statesTxt6 = _benefitsIconsPONewLookContainer.FindById<ControlNode>("statesTxt6");
            _statesTxt5 = _benefitsIconsPONewLookContainer.FindById<ControlNode>("statesTxt5");
            _statesTxt4 = _benefitsIconsPONewLookContainer.FindById<ControlNode>("statesTxt4");
            _statesTxt3 = _benefitsIconsPONewLookContainer.FindById<ControlNode>("statesTxt3");
            _statesTxt2 = _benefitsIconsPONewLookContainer.FindById<ControlNode>("statesTxt2");
            _statesTxt1 = _benefitsIconsPONewLookContainer.FindById<ControlNode>("statesTxt1");
            // The title and the button are also searched for directly under the container, not
            // under any slot.
            _purchaseBenefits = _benefitsIconsPONewLookContainer.FindById<ControlNode>("purchaseBenefits");
            _benefitsbuttonPONewLook = _benefitsIconsPONewLookContainer.FindById<ButtonNode>("benefitsbuttonPONewLook");

            // Second level. These searches use the same id in all six slots, so the slot node each
            // one starts from is what makes the six results distinct.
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
            // The bubble controls are assigned here, before the amountBubble text lookups further
            // down that search under them.
            _iconsStates6amountBubbleStates = _iconsStates6.FindById<ControlNode>("amountBubbleStates");
            _iconsStates5amountBubbleStates = _iconsStates5.FindById<ControlNode>("amountBubbleStates");
            _iconsStates4amountBubbleStates = _iconsStates4.FindById<ControlNode>("amountBubbleStates");
            _iconsStates3amountBubbleStates = _iconsStates3.FindById<ControlNode>("amountBubbleStates");
            _iconsStates2amountBubbleStates = _iconsStates2.FindById<ControlNode>("amountBubbleStates");
            _iconsStates1amountBubbleStates = _iconsStates1.FindById<ControlNode>("amountBubbleStates");

            // Text nodes under each text-state node; these lookups rely on the _statesTxtN fields
            // assigned in the first block.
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

            // Third level. These searches start from the notification containers assigned in the
            // second block, so they must stay after it.
            _iconsStates6notificationticketsAmountTxt = _iconsStates6notification.FindById<LayeredBitmap2TextNode>("ticketsAmountTxt");
            _iconsStates5notificationticketsAmountTxt = _iconsStates5notification.FindById<LayeredBitmap2TextNode>("ticketsAmountTxt");
            _iconsStates4notificationticketsAmountTxt = _iconsStates4notification.FindById<LayeredBitmap2TextNode>("ticketsAmountTxt");
            _iconsStates3notificationticketsAmountTxt = _iconsStates3notification.FindById<LayeredBitmap2TextNode>("ticketsAmountTxt");
            _iconsStates2notificationticketsAmountTxt = _iconsStates2notification.FindById<LayeredBitmap2TextNode>("ticketsAmountTxt");
            _iconsStates1notificationticketsAmountTxt = _iconsStates1notification.FindById<LayeredBitmap2TextNode>("ticketsAmountTxt");

            // Also third level. These searches start from the bubble controls assigned in the
            // second block, so they must stay after it.
            _iconsStates6amountBubbleStatesamountBubble = _iconsStates6amountBubbleStates.FindById<BitmapTextNode>("amountBubble");
            _iconsStates5amountBubbleStatesamountBubble = _iconsStates5amountBubbleStates.FindById<BitmapTextNode>("amountBubble");
            _iconsStates4amountBubbleStatesamountBubble = _iconsStates4amountBubbleStates.FindById<BitmapTextNode>("amountBubble");
            _iconsStates3amountBubbleStatesamountBubble = _iconsStates3amountBubbleStates.FindById<BitmapTextNode>("amountBubble");
            _iconsStates2amountBubbleStatesamountBubble = _iconsStates2amountBubbleStates.FindById<BitmapTextNode>("amountBubble");
            _iconsStates1amountBubbleStatesamountBubble = _iconsStates1amountBubbleStates.FindById<BitmapTextNode>("amountBubble");

            // The base call comes last, so whatever the base version does runs with every node
            // field already assigned.
            base.InitializeComponents();
        }
    }
}
