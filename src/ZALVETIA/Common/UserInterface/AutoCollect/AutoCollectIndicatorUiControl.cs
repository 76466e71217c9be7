/*
 * Wraps an auto-collect indicator: it finds a states node and a button nested inside it, forwards
 * button clicks through its own Clicked event, and sends hide, show or up events to their state
 * machines.
 */
using System;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.AutoCollect
{

    [SceneResource("UserCenter/AutoCollect/autoUIindicator.object", SceneAspect.None)]
    public class AutoCollectIndicatorUiControl : UiControl
    {
        public static class States
        {
            public const string Hide = "hide";
            public const string Show = "show";
            public const string Up = "up";
        }

        protected ControlNode _uIIndicatiorStates = null;
        protected ButtonNode _autoCollectButton = null;

        public event Action Clicked;

        public AutoCollectIndicatorUiControl(AbstractNode root)
            : base(root)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Subscribed in OnInitialize, after InitializeComponents has assigned the button; the
            // null-conditional invoke makes a click with no listeners do nothing.
            _autoCollectButton.Clicked += () =>
            {
                Clicked?.Invoke();
            };
        }

        public void UIIndicatiorStates_Hide()
        {
            _uIIndicatiorStates.StateMachine.SendEvent(States.Hide);
        }
        public void UIIndicatiorStates_Show()
        {
            _uIIndicatiorStates.StateMachine.SendEvent(States.Show);
        }
        /// <summary>
        /// Sends "up" to the button's own state machine, not to the states node.
        /// </summary>
        public void AutoCollectButton_Up()
        {
            _autoCollectButton.StateMachine.SendEvent(States.Up);
        }

        protected override void InitializeComponents()
        {
            _uIIndicatiorStates = _sceneObject.FindById<ControlNode>("UIIndicatiorStates");
            // The button is searched within the states node rather than the whole scene object, so
            // the states node must be found first.
            _autoCollectButton = _uIIndicatiorStates.FindById<ButtonNode>("autoCollectButton");

            base.InitializeComponents();
        }
    }
}
