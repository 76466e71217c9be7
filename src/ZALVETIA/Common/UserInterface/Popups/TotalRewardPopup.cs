/*
 * Shows the total rewards popup from its scene resource. InitializeComponents looks up the named
 * nodes under TotalRewards before the base runs. OnInitialize hooks the OK button to sound and to
 * closing with Unit.Nothing, and Dispose removes the sound subscription. The *_Up methods send
 * "up" to each button's state machine.
 */
using System;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups
{
    [SceneResource("Popups/sceneTotalRewards.object")]
    public class TotalRewardPopup : PopupV3<Unit>
    {
        private readonly SoundManager _soundManager;
        protected ControlNode _totalRewards;
        protected ButtonNode _closeBtn;
        protected ButtonNode _okBtn;
        protected BitmapTextNode _line0;
        protected BitmapTextNode _line1;
        protected BitmapTextNode _line2;
        protected BitmapTextNode _line3;
        protected BitmapTextNode _titleText1;
        protected ControlNode _popup_bounds;

        public TotalRewardPopup(ContainerNode node, SoundManager soundManager)
            : base(node)
        {
            _soundManager = soundManager;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Paired with the Unsubscribe in Dispose; in this class only the OK button gets a
            // click handler.
            _soundManager.Subscribe(_okBtn);
            _okBtn.Clicked += () =>
            {
                Close(Unit.Nothing);
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _soundManager.Unsubscribe(_okBtn);
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// The state names match the literals sent by CloseBtn_Up and OkBtn_Up.
        /// </summary>
        public static class States
        {
            public const string Up = "up";
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }
        public void OkBtn_Up()
        {
            _okBtn.StateMachine.SendEvent("up");
        }

        protected override void InitializeComponents()
        {
            // Every lookup is scoped under the TotalRewards node, so the scene must nest these ids
            // inside it; the fields are set before base.InitializeComponents runs.
            _totalRewards = _sceneObject.FindById<ControlNode>("TotalRewards");
            _closeBtn = _totalRewards.FindById<ButtonNode>("CloseBtn");
            _okBtn = _totalRewards.FindById<ButtonNode>("OkBtn");
            _line0 = _totalRewards.FindById<BitmapTextNode>("line0");
            _line1 = _totalRewards.FindById<BitmapTextNode>("line1");
            _line2 = _totalRewards.FindById<BitmapTextNode>("line2");
            _line3 = _totalRewards.FindById<BitmapTextNode>("line3");
            _titleText1 = _totalRewards.FindById<BitmapTextNode>("TitleText1");
            _popup_bounds = _totalRewards.FindById<ControlNode>("popup_bounds");
            base.InitializeComponents();
        }
    }
}
