/*
 * Drives the palace menu scene object, where a menu button opens or closes a tooltip holding a
 * how-to-play button and a prologue button. Button clicks are passed on to callers through three
 * events. Toggling the tooltip happens only when a caller calls MenuButtonClicked. While the
 * tooltip is open, a touch widget covering TouchHookHolder's bounds closes it on any touch. That
 * widget is removed when the tooltip is hidden, when either tooltip button is clicked, and on
 * dispose. The dim node provides walkthrough dimming.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Palace.Walkthrough;
using ZALVETIA.Common.UI.UserInterface.Themed.UiComponents.Base;
using JetBrains.Annotations;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;
using Monosyne.Components;
using Monosyne.Events;

namespace ZALVETIA.Common.UI.UserInterface.Palace.UiComponents
{
    [SceneResource("Palace/UiComponents/palaceMenu.object")]
    public class PalaceMenuUiControl : UiControl, IDimableWalkthroughComponent
    {
        /// <summary>
        /// Values for the dim, menu button and tooltip states; MenuButtonClicked checks the tooltip
        /// state against these.
        /// </summary>
        public static class States
        {
            //root
            [UsedImplicitly]
            public const string Default = "default";
            [UsedImplicitly]
            public const string On = "on";
            [UsedImplicitly]
            public const string Off = "off";
            [UsedImplicitly]
            public const string Dimmed = "dimmed";

            //root/palaceMenu
            [UsedImplicitly]
            public const string Up = "up";

            //root/tooltip
            [UsedImplicitly]
            public const string Show = "show";
            [UsedImplicitly]
            public const string Hide = "hide";
        }
        
        /// <summary>
        /// Raised from the button Clicked handlers set up in OnInitialize.
        /// </summary>
        public event Action OnMenuButtonClicked;
        public event Action OnTutorialButtonClicked;
        public event Action OnPrologButtonClicked;

        /// <summary>
        /// Must be set before the tooltip opens, since AddTouchHook reads its bounds and adds the
        /// widget to it. RemoveTouchHook skips the removal when it is null.
        /// </summary>
        public ControlNode TouchHookHolder { get; set; }
        
        protected ControlNode _dim;
        protected ButtonNode _palaceMenu;
        protected ControlNode _tooltip;
        protected ButtonNode _howToPlayBtn;
        protected ButtonNode _prologueBtn;
        
        /// <summary>
        /// Non-null only between AddTouchHook and RemoveTouchHook.
        /// </summary>
        WidgetNode _touchHook;

        public PalaceMenuUiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            // The menu button only raises the event; the tooltip toggles only if a handler calls
            // MenuButtonClicked.
            _palaceMenu.Clicked += () => OnMenuButtonClicked?.Invoke();
            _howToPlayBtn.Clicked += () =>
            {
                Tooltip_Hide();
                RemoveTouchHook();
                OnTutorialButtonClicked?.Invoke();
            };
            _prologueBtn.Clicked += () =>
            {
                Tooltip_Hide();
                RemoveTouchHook();
                OnPrologButtonClicked?.Invoke();
            };
        }

        /// <summary>
        /// Toggles the tooltip: show leads to hide, and default or hide leads to show. In any other
        /// state nothing happens.
        /// </summary>
        public void MenuButtonClicked()
        {
            if (_tooltip.IsInState(States.Show))
            {
                HideTooltip();
            }
            else if (_tooltip.IsInState(States.Default) || _tooltip.IsInState(States.Hide)) 
            {
                ShowTooltip();
            }
        }

        void ShowTooltip()
        {
            AddTouchHook();
            Tooltip_Show();
        }
        
        void HideTooltip()
        {
            Tooltip_Hide();
            RemoveTouchHook();
        }

        void AddTouchHook()
        {
            // Created once per opening, and its touch area is the holder's bounds at that moment.
            // Touches that are TouchEvents close the tooltip, which also removes this widget.
            if (_touchHook == null)
            {
                _touchHook = new WidgetNode(Game)
                {
                    TouchableArea = TouchHookHolder.BoundingRect
                };
                _touchHook.TouchEvent += (node, e) =>
                {
                    DelegateHelper.FilterEvent<TouchEvent>(e, HideTooltip);
                };
            }
            // The parent check keeps the widget from being added to the holder twice.
            if (_touchHook.Parent == null)
            {
                TouchHookHolder.AddChild(_touchHook);
            }
        }
        
        void RemoveTouchHook()
        {
            // The widget is disposed and the field cleared, so the next opening creates a new one
            // with current bounds.
            TouchHookHolder?.RemoveChild(_touchHook, ComponentRemoveMode.Dispose);
            _touchHook = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Takes the touch widget off the holder so it does not outlive this control.
                RemoveTouchHook();
            }
            base.Dispose(disposing);
        }

        public Task DimUiComponent(CancellationToken token)
        {
            return _dim.PostStateMachineEventAsync("on", token);
        }

        public Task UndimUiComponent(CancellationToken token)
        {
            return _dim.PostStateMachineEventAsync("off", token);
        }

        /// <summary>
        /// This component has no walkthrough highlight, so both methods are empty.
        /// </summary>
        public void HighlightComponent()
        {
            // No highlight
        }

        public void UnhighlightComponent()
        {
            // No highlight
        }

        public void Dim_Default()
        {
            _dim.StateMachine.SendEvent("default");
        }

        public void Dim_On()
        {
            _dim.StateMachine.SendEvent("on");
        }

        public void Dim_Off()
        {
            _dim.StateMachine.SendEvent("off");
        }

        public void Dim_Dimmed()
        {
            _dim.StateMachine.SendEvent("dimmed");
        }

        public void PalaceMenu_Up()
        {
            _palaceMenu.StateMachine.SendEvent("up");
        }

        public void Tooltip_Default()
        {
            _tooltip.StateMachine.SendEvent("default");
        }

        public void Tooltip_Show()
        {
            _tooltip.StateMachine.SendEvent("show");
        }

        public void Tooltip_Hide()
        {
            _tooltip.StateMachine.SendEvent("hide");
        }

        public void HowToPlayBtn_Up()
        {
            _howToPlayBtn.StateMachine.SendEvent("up");
        }

        public void PrologueBtn_Up()
        {
            _prologueBtn.StateMachine.SendEvent("up");
        }

        protected override void InitializeComponents()
        {
            _dim = _sceneObject.FindById<ControlNode>("dim");
            _palaceMenu = _dim.FindById<ButtonNode>("palaceMenu");
            _tooltip = _dim.FindById<ControlNode>("tooltip");
            _howToPlayBtn = _tooltip.FindById<ButtonNode>("howToPlayBtn");
            _prologueBtn = _tooltip.FindById<ButtonNode>("prologueBtn");

            base.InitializeComponents();
        }
    }
}
