/*
 * Shows a coupon collection popup that yields a bool and displays a coin amount in a text node.
 * InitializeComponents binds the scene nodes. OnInitialize registers the collect button with the
 * injected SoundManager and makes its click close the popup with true. PostInitialize, or the
 * CoinsAmount setter directly, writes the amount as comma-separated text, and the getter parses
 * that text back, so the displayed string is the only place the amount is kept.
 */
using System;
using System.Globalization;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups
{
    [SceneResource("Popups/sceneCouponCollection.object")]
    public class CouponCollectionPopup : PopupV3<bool>, ICouponCollectionPopup
    {
        private readonly SoundManager _soundManager;

        protected ControlNode _couponCollection;
        protected ButtonNode _closeBtn;
        protected BitmapTextNode _coinsText;
        protected ButtonNode _collectBtn;
        protected BitmapTextNode _titleText;
        protected BitmapTextNode _line0;
        protected BitmapTextNode _line1;
        protected ControlNode _popup_bounds;
        protected BitmapTextNode _btnName;

        public long CoinsAmount
        {
            // Reads back the displayed text, so it only round-trips values written by the setter
            // with comma thousands separators; parsing uses the invariant culture, and empty or
            // other-formatted text throws.
            get { return long.Parse(_coinsText.TextRenderer.Text, NumberStyles.AllowThousands, CultureInfo.InvariantCulture); }
            // Writes the formatted string straight into the text node without storing a numeric
            // copy, so the getter depends on this exact formatting.
            set { _coinsText.TextRenderer.Text = value.ToCommaSeparatedString(); }
        }

        public CouponCollectionPopup(ContainerNode node, SoundManager soundManager) : base(node)
        {
            _soundManager = soundManager;
        }
        /// <summary>
        /// Sets the displayed amount through CoinsAmount, so _coinsText must already have been
        /// bound by InitializeComponents.
        /// </summary>
        public void PostInitialize(long coinsAmount)
        {
            CoinsAmount = coinsAmount;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Both lines use _collectBtn, so they depend on InitializeComponents having bound it
            // before this runs.
            _soundManager.Subscribe(_collectBtn);
            _collectBtn.Clicked += CollectBtnOnClicked;
        }

        private void CollectBtnOnClicked()
        {
            Close(true);
        }

        public void CloseBtn_Up() => _closeBtn.StateMachine.SendEvent(States.Up);

        public void CollectBtn_Up() => _collectBtn.StateMachine.SendEvent(States.Up);

        #region Scene Initialization

        protected override void InitializeComponents()
        {
            // The root id is looked up on the scene object, the other ids are searched under it,
            // and BtnName is searched under the collect button.
            _couponCollection = _sceneObject.FindById<ControlNode>("CouponCollection");
            _closeBtn = _couponCollection.FindById<ButtonNode>("CloseBtn");
            _coinsText = _couponCollection.FindById<BitmapTextNode>("CoinsText");
            _collectBtn = _couponCollection.FindById<ButtonNode>("CollectBtn");
            _titleText = _couponCollection.FindById<BitmapTextNode>("TitleText");
            _line0 = _couponCollection.FindById<BitmapTextNode>("line0");
            _line1 = _couponCollection.FindById<BitmapTextNode>("line1");
            _popup_bounds = _couponCollection.FindById<ControlNode>("popup_bounds");
            _btnName = _collectBtn.FindById<BitmapTextNode>("BtnName");
            base.InitializeComponents();
        }
        #endregion

        public static class States
        {
            public const string Up = "up";
        }
    }

    
}
