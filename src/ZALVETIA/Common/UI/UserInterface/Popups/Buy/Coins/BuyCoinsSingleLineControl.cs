/*
 * Binds one purchase line scene to the abstract line contract. InitializeComponents finds the
 * nodes, nested ones through their parents, and OnInitialize forwards the buy and gifts button
 * clicks as events. The overrides map each abstract call onto an event for the amounts container
 * or the floating-animations node, and the two line-mode methods hand the amounts nodes to the
 * shared helpers in the base class.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Popups.Buy.Coins
{
    [NotUniquePerMoment(6)]
    [SceneResource("Popups/PaymentPage/lineContent.object", SceneAspect.HD)]
    public class BuyCoinsSingleLineControl : BuyCoinsSingleLineControlBase
    {

        /// <summary>
        /// _iconsContainericonsContainer is the inner iconsContainer node found inside
        /// IconsContainer, not the same node as _iconsContainer.
        /// </summary>
        protected ControlNode _amountsContainer;
        protected BitmapTextNode _priceText;
        protected ControlNode _floatingAnimations;
        protected ControlNode _iconsContainer;
        protected ButtonNode _giftsBtn;
        protected ButtonNode _buyCoinsBtn;
        protected BitmapTextNode _amountText;
        protected NinePatchNode _greenLineSprite;
        protected BitmapTextNode _amountWithDiscountText;
        protected ControlNode _boostType;
        protected ControlNode _iconsContainericonsContainer;
        protected BitmapTextNode _multiplierText;

        /// <summary>
        /// Overridden here so that this class raises its own events; OnInitialize wires them to the
        /// two buttons.
        /// </summary>
        public override event Action IconsTooltipClicked;
        public override event Action BuyButtonClicked;

        /// <summary>
        /// Content that callers add goes into the inner iconsContainer node, and Dispose removes
        /// it.
        /// </summary>
        public override ContainerNode BenefitContainer => _iconsContainericonsContainer;

        /// <summary>
        /// Write-only setters. Each replaces the text of one node, with no formatting applied here.
        /// </summary>
        public override string Price
        {
            set => _priceText.TextRenderer.Text = value;
        }

        public override string Amount
        {
            set => _amountText.TextRenderer.Text = value;
        }

        public override string AmountWithDiscount
        {
            set => _amountWithDiscountText.TextRenderer.Text = value;
        }

        public override string Multiplier
        {
            set => _multiplierText.TextRenderer.Text = value;
        }

        /// <summary>
        /// This line has no check box, so the property is always null.
        /// </summary>
        public override CheckBoxNode CheckBox => null;

        public BuyCoinsSingleLineControl(AbstractNode rootNode)
            : base(rootNode)
        {

        }

        /// <summary>
        /// The handlers are read when a button is clicked, so subscribers added later are still
        /// called.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _buyCoinsBtn.Clicked += () => { BuyButtonClicked?.Invoke(); };
            _giftsBtn.Clicked += () => { IconsTooltipClicked?.Invoke(); };
        }

        /// <summary>
        /// Passes the amounts nodes and the TwoLines event to the base helper, which sizes the
        /// green line to the amount text after the event completes.
        /// </summary>
        public override Task SetDoubleLinesModeAsync(CancellationToken token)
        {
            return SetDoubleLinesModeAsync(_amountsContainer, _greenLineSprite, _amountText, States.TwoLines, token);
        }

        /// <summary>
        /// Uses OneLine. Unlike the double-line path, it neither waits nor resizes the green line.
        /// </summary>
        public override void SetSingleLineMode()
        {
            SetSingleLineMode(_amountsContainer, States.OneLine);
        }

        /// <summary>
        /// Maps the abstract call to the playfloating event of the floating-animations node.
        /// </summary>
        public override void FloatingAnimations()
        {
            FloatingAnimations_Playfloating();
        }

        /// <summary>
        /// Maps the abstract call to the one_line_floating event of the amounts container.
        /// </summary>
        public override void AmountsContainerFloating()
        {
            AmountsContainer_OneLineFloating();
        }

        /// <summary>
        /// Clears the benefit container whatever the disposing flag is, and before the base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _iconsContainericonsContainer.RemoveAllChildren();
            base.Dispose(disposing);
        }

        #region AmountsContainer

        /// <summary>
        /// These events reach the amounts container's current state directly, whereas the base
        /// helpers restart its machine first.
        /// </summary>
        public void AmountsContainer_OneLine()
        {
            _amountsContainer.StateMachine.SendEvent(States.OneLine);
        }

        public void AmountsContainer_OneLineFloating()
        {
            _amountsContainer.StateMachine.SendEvent(States.OneLineFloating);
        }

        public void AmountsContainer_TwoLines()
        {
            _amountsContainer.StateMachine.SendEvent(States.TwoLines);
        }

        #endregion

        #region FloatingAnimations

        public void FloatingAnimations_Hidefloating()
        {
            _floatingAnimations.StateMachine.SendEvent(States.Hidefloating);
        }

        public void FloatingAnimations_Playfloating()
        {
            _floatingAnimations.StateMachine.SendEvent(States.Playfloating);
        }

        public void FloatingAnimations_Playfloatinganim()
        {
            _floatingAnimations.StateMachine.SendEvent(States.Playfloatinganim);
        }

        #endregion

        #region BoostType

        /// <summary>
        /// MultiplierText sits inside boostType, so these events apply to the node that shows the
        /// Multiplier text.
        /// </summary>
        public void BoostType_Boosted()
        {
            _boostType.StateMachine.SendEvent(States.Boosted);
        }

        public void BoostType_UltraBoosted()
        {
            _boostType.StateMachine.SendEvent(States.UltraBoosted);
        }

        #endregion

        #region GiftsBtn

        public void GiftsBtn_NoSoundHover()
        {
            _giftsBtn.StateMachine.SendEvent(States.NoSoundHover);
        }

        public void GiftsBtn_YesSoundHover()
        {
            _giftsBtn.StateMachine.SendEvent(States.YesSoundHover);
        }

        public void GiftsBtn_Up()
        {
            _giftsBtn.StateMachine.SendEvent(States.Up);
        }

        #endregion

        #region BuyCoinsBtn

        public void BuyCoinsBtn_NoSoundHover()
        {
            _buyCoinsBtn.StateMachine.SendEvent(States.NoSoundHover);
        }

        public void BuyCoinsBtn_YesSoundHover()
        {
            _buyCoinsBtn.StateMachine.SendEvent(States.YesSoundHover);
        }

        public void BuyCoinsBtn_Up()
        {
            _buyCoinsBtn.StateMachine.SendEvent(States.Up);
        }

        #endregion


        #region Initialization

        protected override void InitializeComponents()
        {
            // Root-level ids come first, because AmountText, GreenLineSprite,
            // AmountWithDiscountText, boostType and iconsContainer are searched inside nodes found
            // here, and MultiplierText inside boostType.
            _amountsContainer = _sceneObject.FindById<ControlNode>("AmountsContainer");
            _priceText = _sceneObject.FindById<BitmapTextNode>("PriceText");
            _floatingAnimations = _sceneObject.FindById<ControlNode>("floatingAnimations");
            _iconsContainer = _sceneObject.FindById<ControlNode>("IconsContainer");
            _giftsBtn = _sceneObject.FindById<ButtonNode>("giftsBtn");
            _buyCoinsBtn = _sceneObject.FindById<ButtonNode>("BuyCoinsBtn");
            _amountText = _amountsContainer.FindById<BitmapTextNode>("AmountText");
            _greenLineSprite = _amountsContainer.FindById<NinePatchNode>("GreenLineSprite");
            _amountWithDiscountText = _amountsContainer.FindById<BitmapTextNode>("AmountWithDiscountText");
            _boostType = _floatingAnimations.FindById<ControlNode>("boostType");
            _iconsContainericonsContainer = _iconsContainer.FindById<ControlNode>("iconsContainer");
            _multiplierText = _boostType.FindById<BitmapTextNode>("MultiplierText");

            base.InitializeComponents();
        }

        #endregion


        /// <summary>
        /// Event names for this line's nodes. Inside this class, States means this set rather than
        /// the popup's, although both define up.
        /// </summary>
        public static class States
        {

            public const string OneLine = "one_line";
            public const string OneLineFloating = "one_line_floating";
            public const string TwoLines = "two_lines";
            public const string Hidefloating = "hidefloating";
            public const string Playfloating = "playfloating";
            public const string Playfloatinganim = "playfloatinganim";
            public const string Boosted = "boosted";
            public const string UltraBoosted = "ultra_boosted";
            public const string NoSoundHover = "noSoundHover";
            public const string YesSoundHover = "yesSoundHover";
            public const string Up = "up";

        }
    }
}
