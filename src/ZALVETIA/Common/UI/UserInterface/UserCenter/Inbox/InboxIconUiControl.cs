/*
 * Binds a scene object loaded from an icon resource to a typed control: InitializeComponents looks
 * up named child nodes, and most public methods send one named event to one child's state machine.
 * Nodes form a tree, with the badge container under the icon button and the timer and tooltip text
 * nested under it. Multiplier stores a value and shows it, and clicking the multiplier button
 * raises MultiplierClicked with that stored value. Fields are assigned in InitializeComponents, so
 * the setters and state methods that use them need it to have run first.
 */
using ZALVETIA.Common.Model.Utils;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;
using System;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox
{
    [SceneResource("UserCenterTabButtons/InboxIcon/icon.object", SceneAspect.Normal)]
    public class InboxIconUiControl : LayoutElementUiControl, IInboxIconUiControl
    {

        /// <summary>
        /// Each constant is an event name passed to SendEvent. Several names are shared across
        /// nodes: Gift and Default go to both States children, and Empty, Show and Hide go to both
        /// DoubleFriendsGift and UserInboxToolltip.
        /// </summary>
        public static class States
        {
            public const string NoSoundHover = "noSoundHover";
            public const string YesSoundHover = "yesSoundHover";
            public const string Up = "up";
            public const string Init = "init";
            public const string Bonus = "bonus";
            public const string Coupon = "coupon";
            public const string BonusCoupon = "bonus_coupon";
            public const string Gift = "gift";
            public const string GiftBonus = "gift_bonus";
            public const string GiftCoupon = "gift_coupon";
            public const string GiftBonusCoupon = "gift_bonus_coupon";
            public const string Empty = "empty";
            public const string Show = "show";
            public const string Hide = "hide";
            public const string Default = "default";
            public const string Little = "little";
            public const string Medium = "medium";
            public const string Long = "long";
        }

        /// <summary>
        /// Written only by the Multiplier setter and read by the click handler, so it stays 0 until
        /// a value is set.
        /// </summary>
        private int _multiplier;

        protected ButtonNode _iconInboxBtn;
        protected ControlNode _tipInbox;
        protected ControlNode _badgesContainer;
        protected BitmapTextNode _numberGifts;
        protected BitmapTextNode _multiplier_txt;
        protected ButtonNode _multiplierButton;
        protected ControlNode _doubleFriendsGift;
        protected ControlNode _userInboxToolltip;
        protected ControlNode _doubleFriendsGiftStates;
        protected ControlNode _userInboxToolltipStates;
        protected BitmapTextNode _doubleFriendsGiftsTimer;
        protected MultilineBitmapTextNode _giftsMultiplierText;
        protected BitmapTextNode _multiplier_text;

        public ButtonNode InboxButton => _iconInboxBtn;

        public event Action<int> MultiplierClicked;

        /// <summary>
        /// Write-only: it updates the stored value and the shown text together, so the clicked
        /// value always matches the last one set here.
        /// </summary>
        public int Multiplier
        {
            set
            {
                _multiplier = value;
                _multiplier_txt.TextRenderer.Text = value.ToString();
            }
        }

        /// <summary>
        /// Only changes the tooltip text; nothing is stored, so MultiplierClicked still reports the
        /// value set through Multiplier.
        /// </summary>
        public void SetTooltipMultiplier(int tooltipMultiplier)
        {
            _multiplier_text.TextRenderer.Text = tooltipMultiplier.ToString();
        }

        public ControlNode DoubleFriendsGift => _doubleFriendsGift;

        public InboxIconUiControl(BoundsLayoutElementNode root) : base(root) { }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Since the value of the multiplier can change in time, it is read when the button is clicked.
            _multiplierButton.Clicked += () =>
             {
                 // The null-conditional call lets clicks happen with no subscribers attached.
                 MultiplierClicked?.Invoke(_multiplier);
             };
        }

        public void SetTipCount(int value)
        {
            // Returns without touching the nodes once the control is disposed; no other setter in
            // this class has this check.
            if (IsDisposed) return;
            UIUtils.SetTipCount(_tipInbox, _numberGifts, value, true);
        }

        public void SetDoubleFriendsGiftsTimer(TimeSpan leftTime)
        {
            // Hours come from TotalHours, so whole days fold into the hour part; minutes and
            // seconds come from the TimeSpan's own components, and the colon is escaped because
            // TimeSpan custom formats require it. For example, 1 day 2 hours 5 minutes 9 seconds
            // gives TotalHours 26.08, cast to 26, and prints "26:05:09".
            _doubleFriendsGiftsTimer.TextRenderer.Text = string.Format("{0:00}:{1:mm\\:ss}", (long)leftTime.TotalHours, leftTime);
        }

        public void IconInboxBtn_NoSoundHover()
        {
            _iconInboxBtn.StateMachine.SendEvent(States.NoSoundHover);
        }

        public void IconInboxBtn_YesSoundHover()
        {

            _iconInboxBtn.StateMachine.SendEvent(States.YesSoundHover);
        }

        public void IconInboxBtn_Up()
        {
            _iconInboxBtn.StateMachine.SendEvent(States.Up);
        }
        /// <summary>
        /// Each combination of gift, bonus and coupon has its own event, so callers pick the one
        /// matching method instead of sending several events.
        /// </summary>
        public void BadgesContainer_Init()
        {
            _badgesContainer.StateMachine.SendEvent(States.Init);
        }
        public void BadgesContainer_Bonus()
        {
            _badgesContainer.StateMachine.SendEvent(States.Bonus);
        }
        public void BadgesContainer_Coupon()
        {
            _badgesContainer.StateMachine.SendEvent(States.Coupon);
        }
        public void BadgesContainer_BonusCoupon()
        {
            _badgesContainer.StateMachine.SendEvent(States.BonusCoupon);
        }
        public void BadgesContainer_Gift()
        {
            _badgesContainer.StateMachine.SendEvent(States.Gift);
        }
        public void BadgesContainer_GiftBonus()
        {
            _badgesContainer.StateMachine.SendEvent(States.GiftBonus);
        }
        public void BadgesContainer_GiftCoupon()
        {
            _badgesContainer.StateMachine.SendEvent(States.GiftCoupon);
        }
        public void BadgesContainer_GiftBonusCoupon()
        {
            _badgesContainer.StateMachine.SendEvent(States.GiftBonusCoupon);
        }

        public void MultiplierButton_Up()
        {
            _multiplierButton.StateMachine.SendEvent(States.Up);
        }
        /// <summary>
        /// Empty, Show and Hide target the DoubleFriendsGift node itself, while the two methods
        /// after these target its nested States child.
        /// </summary>
        public void DoubleFriendsGift_Empty()
        {
            _doubleFriendsGift.StateMachine.SendEvent(States.Empty);
        }
        public void DoubleFriendsGift_Show()
        {
            _doubleFriendsGift.StateMachine.SendEvent(States.Show);
        }
        public void DoubleFriendsGift_Hide()
        {
            _doubleFriendsGift.StateMachine.SendEvent(States.Hide);
        }
        public void DoubleFriendsGiftStates_Gift()
        {
            _doubleFriendsGiftStates.StateMachine.SendEvent(States.Gift);
        }
        public void DoubleFriendsGiftStates_Default()
        {
            _doubleFriendsGiftStates.StateMachine.SendEvent(States.Default);
        }
        public void UserInboxToolltip_Empty()
        {
            _userInboxToolltip.StateMachine.SendEvent(States.Empty);
        }
        public void UserInboxToolltip_Show()
        {
            _userInboxToolltip.StateMachine.SendEvent(States.Show);
        }
        public void UserInboxToolltip_Hide()
        {
            _userInboxToolltip.StateMachine.SendEvent(States.Hide);
        }
        public void UserInboxToolltipStates_Gift()
        {
            _userInboxToolltipStates.StateMachine.SendEvent(States.Gift);
        }
        public void UserInboxToolltipStates_Default()
        {
            _userInboxToolltipStates.StateMachine.SendEvent(States.Default);
        }
        /// <summary>
        /// Hide, Little, Medium and Long are separate events on the same TipInbox node, so the
        /// caller picks the size.
        /// </summary>
        public void TipInbox_Hide()
        {
            _tipInbox.StateMachine.SendEvent(States.Hide);
        }
        public void TipInbox_Little()
        {
            _tipInbox.StateMachine.SendEvent(States.Little);
        }
        public void TipInbox_Medium()
        {
            _tipInbox.StateMachine.SendEvent(States.Medium);
        }
        public void TipInbox_Long()
        {
            _tipInbox.StateMachine.SendEvent(States.Long);
        }
        /// <summary>
        /// Lookups run parent first because each child is searched inside a node found earlier; the
        /// two nodes both named "States" are told apart only by being searched under different
        /// parents. The base call comes after all fields are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _iconInboxBtn = _sceneObject.FindById<ButtonNode>("iconInboxBtn");
            _tipInbox = _sceneObject.FindById<ControlNode>("TipInbox");
            _badgesContainer = _iconInboxBtn.FindById<ControlNode>("badgesContainer");
            _numberGifts = _tipInbox.FindById<BitmapTextNode>("NumberGifts");
            _multiplier_txt = _badgesContainer.FindById<BitmapTextNode>("multiplier_txt");
            _multiplierButton = _badgesContainer.FindById<ButtonNode>("multiplierButton");
            _doubleFriendsGift = _badgesContainer.FindById<ControlNode>("DoubleFriendsGift");
            _userInboxToolltip = _badgesContainer.FindById<ControlNode>("UserInboxToolltip");
            _doubleFriendsGiftStates = _doubleFriendsGift.FindById<ControlNode>("States");
            _userInboxToolltipStates = _userInboxToolltip.FindById<ControlNode>("States");
            _doubleFriendsGiftsTimer = _doubleFriendsGiftStates.FindById<BitmapTextNode>("DoubleFriendsGiftsTimer");
            _giftsMultiplierText = _doubleFriendsGiftStates.FindById<MultilineBitmapTextNode>("giftsMultiplierText");
            _multiplier_text = _userInboxToolltipStates.FindById<BitmapTextNode>("multiplier_text");
            base.InitializeComponents();
        }

        /// <summary>
        /// Explicit interface member that forwards to the base class's IsDisposed.
        /// </summary>
        bool IInboxIconUiControl.IsDisposed
        {
            get => base.IsDisposed;
        }
    }
}
