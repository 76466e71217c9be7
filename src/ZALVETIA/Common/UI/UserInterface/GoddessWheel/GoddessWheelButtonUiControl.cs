/*
 * Binds a bonus button to its scene nodes and drives it. InitializeComponents looks up the icon,
 * the countdown text nodes, the button and the tooltip holder by id. OnInitialize forwards the
 * button's clicks through Clicked. The other members send named events to the icon's or the
 * button's state machine, or write the countdown digits. Every member that touches a node needs
 * InitializeComponents to have run first, because the fields stay null until then.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using System;
using Slots.Common.Scene.Resources;

using Monosyne.Fsm;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.GoddessWheel
{
    [DynamicSceneResource("UserCenterTabButtons/GoddessWheel{Hercules}Icon/icon.object")]
    [NotUniquePerMoment(2)]
    public class GoddessWheelButtonUiControl : ZALVETIA.Common.UI.UserInterface.UserCenter.BonusButtons.UserCenterBonusButtonItemLayout
    {
        protected ControlNode _gODIconBtn;
        
        protected ControlNode _iconGOD;
        
        protected BitmapTextNode _hours;
        
        protected BitmapTextNode _minutes;
        
        protected BitmapTextNode _seconds;
        
        protected ButtonNode _godBtn;
        
        protected ControlNode _gODTooltipHolder;

        /// <summary>
        /// Returns the node found as GODTooltipHolder under the icon; it is null until
        /// InitializeComponents runs.
        /// </summary>
        public ControlNode TooltipHolder => _gODTooltipHolder;

        public event Action Clicked;
        
        public GoddessWheelButtonUiControl(BoundsLayoutElementNode root) : base(root)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Re-raises the scene button's click as this control's Clicked event, and a click with
            // no subscribers does nothing. _godBtn must already be assigned by
            // InitializeComponents, or this subscription throws.
            _godBtn.Clicked += () =>
            {
                Clicked?.Invoke();
            };
        }

        public TimeSpan Countdown
        {
            set
            {   
                // The hour field uses TotalHours truncated by the int cast, not the Hours
                // component, so days fold into hours: 1 day 2 h 3 min 4 s gives TotalHours 26.05
                // and shows 26, 03, 04. D2 only sets a minimum width, so 100 hours or more shows
                // three digits.
                _hours.TextRenderer.Text = ((int) value.TotalHours).ToString("D2");
                _minutes.TextRenderer.Text = value.Minutes.ToString("D2");
                _seconds.TextRenderer.Text = value.Seconds.ToString("D2");
            }
        }
        
        public static class States
        {
            public const string GodInit="godInit";
            public const string Timer="timer";
            public const string Loading="loading";
            public const string Maintenance="maintenance";
            public const string Disabled="disabled";
            public const string Up="up";
        }

        public void ChangeButtonState(ButtonState state)
        {
            switch (state)
            {
                case ButtonState.Loading:
                    IconGOD_Loading();
                    break;
                case ButtonState.Active:
                    IconGOD_GodInit();
                    break;
                case ButtonState.Disabled:
                    IconGOD_Disabled();
                    break;
                case ButtonState.Timer:
                    IconGOD_Timer();
                    break;
                // Any ButtonState value without its own case falls back to the maintenance icon
                // state.
                default:
                    IconGOD_Maintenance();
                    break;
            }
        }

        public void IconGOD_GodInit()
        {
            _iconGOD.StateMachine.SendEvent(States.GodInit);
        }
        
        public void IconGOD_Timer()
        {
            _iconGOD.StateMachine.SendEvent(States.Timer);
        }
        
        public void IconGOD_Loading()
        {
            _iconGOD.StateMachine.SendEvent(States.Loading);
        }
        
        public void IconGOD_Maintenance()
        {
            _iconGOD.StateMachine.SendEvent(States.Maintenance);
        }
        
        public void IconGOD_Disabled()
        {
            _iconGOD.StateMachine.SendEvent(States.Disabled);
        }
        
        public void GodBtn_Up()
        {
            _godBtn.StateMachine.SendEvent(States.Up);
        }
        
        protected override void InitializeComponents()
        {
            // Each lookup searches under the node found just before it (IconGOD under GODIconBtn,
            // the rest under IconGOD), so this order must hold; all fields are set before
            // base.InitializeComponents is called.
            _gODIconBtn = _sceneObject.FindById<ControlNode>("GODIconBtn");
            _iconGOD = _gODIconBtn.FindById<ControlNode>("IconGOD");
            _hours = _iconGOD.FindById<BitmapTextNode>("hours");
            _minutes = _iconGOD.FindById<BitmapTextNode>("minutes");
            _seconds = _iconGOD.FindById<BitmapTextNode>("seconds");
            _godBtn = _iconGOD.FindById<ButtonNode>("godBtn");
            _gODTooltipHolder = _iconGOD.FindById<ControlNode>("GODTooltipHolder");
            base.InitializeComponents();
        }
    }
}
