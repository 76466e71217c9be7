/*
 * Shows the why-connect popup, which closes with WhyPopupResult.ConnectToSocial when the connect
 * button is clicked. PostInitialize must be called after initialization with a WhySliderUiControl.
 * Its root slider is moved into a new scroll area inside the Slider widget, and the popup disposes
 * that control when it is disposed.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups
{
    [SceneResource("Popups/sceneWhy.object")]
    public class WhyPopup : PopupV3Layout<WhyPopupResult>
    {
        private WhySliderUiControl _sliderUiControl;
        private readonly SoundManager _soundManager;
        protected ControlNode _why;
        protected BitmapTextNode _titleText;
        protected ButtonNode _fConnectBtn;
        protected WidgetNode _slider;
        protected ButtonNode _closeBtn;
        protected ControlNode _popup_bounds;
        protected BitmapTextNode _btnName;
        protected BitmapTextNode _ftext;
        protected BitmapTextNode _bonus;

        public WhyPopup(ContainerNode node, SoundManager soundManager):
            base(node)
        {
            _soundManager = soundManager;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Sound is wired only to the connect button; the close button gets no click handler in
            // this class.
            _soundManager.Subscribe(_fConnectBtn);
            _fConnectBtn.Clicked += ConnectBtnOnClicked;
        }

        public void PostInitialize(WhySliderUiControl sliderUiControl)
        {
            _sliderUiControl = sliderUiControl;
            // The scroll width comes from the slider control, while its touch area and viewport
            // width come from the Slider widget's touchable area.
            var scroll = new ScrollAreaNode(Game, new Size(_sliderUiControl.BoundingRect.Width,0),0)
            {
                TouchableArea =  new Rectangle(0, 0, _slider.TouchableArea.Size().Width, _slider.TouchableArea.Size().Height),
                ViewportSize = new Size((int)_slider.TouchableArea.Size().Width, 0)
            };
            // The slider root is detached from its current parent before it is added as scroll
            // content.
            _sliderUiControl.RootSlider.Parent.RemoveChild(_sliderUiControl.RootSlider);
            scroll.AddContent(_sliderUiControl.RootSlider);
            scroll.Initialize();
            _slider.AddChild(scroll);

        }

        private void ConnectBtnOnClicked()
        {
            Close(WhyPopupResult.ConnectToSocial);
        }

        protected override void Dispose(bool disposing)
        {
            // Assumes PostInitialize has run; otherwise _sliderUiControl is null here and this
            // call throws NullReferenceException.
            if (disposing)
            {
                _sliderUiControl.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Up and Up2 are the two connect-button states; the close button uses Up.
        /// </summary>
        public static class States
        {
            public const string Up = "up";
            public const string Up2 = "up2";
        }

        public void FConnectBtn_Up()
        {
            _fConnectBtn.StateMachine.SendEvent("up");
        }
        public void FConnectBtn_Up2()
        {
            _fConnectBtn.StateMachine.SendEvent("up2");
        }
        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }

        protected override void InitializeComponents()
        {
            // All nodes come from under Why, and the three text nodes come from under the connect
            // button itself.
            _why = _sceneObject.FindById<ControlNode>("Why");
            _titleText = _why.FindById<BitmapTextNode>("TitleText");
            _fConnectBtn = _why.FindById<ButtonNode>("FConnectBtn");
            _slider = _why.FindById<WidgetNode>("Slider");
            _closeBtn = _why.FindById<ButtonNode>("CloseBtn");
            _popup_bounds = _why.FindById<ControlNode>("popup_bounds");
            _btnName = _fConnectBtn.FindById<BitmapTextNode>("BtnName");
            _ftext = _fConnectBtn.FindById<BitmapTextNode>("Ftext");
            _bonus = _fConnectBtn.FindById<BitmapTextNode>("bonus");
            base.InitializeComponents();
        }
    }
}
