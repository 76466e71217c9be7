/*
 * Runs a drop-down menu that holds up to two caller-supplied buttons and toggles open and closed
 * from a menu button. AddButton puts each button into the next free holder slot and advances
 * _addedButtonCounter. That counter then picks which show and hide animation events are sent.
 * OnInitialize fills the holder, show and hide maps, so buttons added before it runs find no slot.
 */
using System;
using System.Collections.Generic;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Pet.MainMenu
{
    [SceneResource("Pet/MainPage/dropDownMenu.object")]
    public class PetMainPageMenuUiControl : UiControl
    {
        protected ControlNode _dropDownMenu;
        protected ColorCorrectionNode _buttonHolder2;
        protected RenderStatesNode _buttonHolder1;
        protected ButtonNode _menuButton;
        /// <summary>
        /// Slot index to holder: slot 0 is buttonHolder2 and slot 1 is buttonHolder1, so the first
        /// added button goes into buttonHolder2.
        /// </summary>
        private readonly IDictionary<int, ContainerNode> _buttonHolders = new Dictionary<int, ContainerNode>();
        /// <summary>
        /// Keyed by the number of added buttons (1 or 2). A count with no entry, such as 0, yields
        /// no animation.
        /// </summary>
        private readonly IDictionary<int, Action> _showStates = new Dictionary<int, Action>();
        private readonly IDictionary<int, Action> _hideStates = new Dictionary<int, Action>();
        private bool _menuShown;
        /// <summary>
        /// Doubles as the next free slot index and as the key into the show and hide maps.
        /// </summary>
        private int _addedButtonCounter = 0;
        
        public PetMainPageMenuUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// If the current count has no holder (before initialization, or after two buttons), the
        /// button is silently ignored and the counter stays where it is. For example, a third call
        /// leaves the count at 2.
        /// </summary>
        public void AddButton(UiControl button)
        {
            if (_buttonHolders.TryGetValue(_addedButtonCounter, out var holder))
            {
                _addedButtonCounter++;
                holder.AddChild(button);
            }
        }

        /// <summary>
        /// Does nothing when the menu is already closed. Otherwise it plays the disappear state for
        /// the current button count. Because that count is read now, a button added while the menu
        /// is open changes which disappear state plays.
        /// </summary>
        public void Hide()
        {
            if (!_menuShown)
            {
                return;
            }
            
            GetHideState()?.Invoke();
            _menuShown = false;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            _menuButton.Clicked += OnMenuButtonClicked;

            _buttonHolders[0] = _buttonHolder2;
            _buttonHolders[1] = _buttonHolder1;

            _showStates[1] = DropDownMenu_OneButton;
            _showStates[2] = DropDownMenu_TwoButtons;

            _hideStates[1] = DropDownMenu_OneButtonDisappear;
            _hideStates[2] = DropDownMenu_TwoButtonsDisappear;
        }
        
        /// <summary>
        /// Toggles the menu. With two buttons, the first click sends "twoButtons" and the next
        /// sends "twoButtonsDisappear". With zero buttons, no event is sent, but _menuShown still
        /// flips.
        /// </summary>
        private void OnMenuButtonClicked()
        {
            if (_menuShown)
            {
                GetHideState()?.Invoke();
                _menuShown = false;
                return;
            }
            
            GetShowState()?.Invoke();
            _menuShown = true;
        }

        /// <summary>
        /// Returns null when the current count has no entry, and callers skip the call through
        /// ?.Invoke.
        /// </summary>
        private Action GetShowState()
        {
            if (!_showStates.TryGetValue(_addedButtonCounter, out var action))
            {
                return null;
            }

            return action;
        }
        
        private Action GetHideState()
        {
            if (!_hideStates.TryGetValue(_addedButtonCounter, out var action))
            {
                return null;
            }
            
            return action;
        }
        
        public void DropDownMenu_Off()
        {
            _dropDownMenu.StateMachine.SendEvent(States.Off);
        }
        
        public void DropDownMenu_TwoButtons()
        {
            _dropDownMenu.StateMachine.SendEvent(States.TwoButtons);
        }
        
        public void DropDownMenu_OneButton()
        {
            _dropDownMenu.StateMachine.SendEvent(States.OneButton);
        }
        
        public void DropDownMenu_TwoButtonsDisappear()
        {
            _dropDownMenu.StateMachine.SendEvent(States.TwoButtonsDisappear);
        }
        
        public void DropDownMenu_OneButtonDisappear()
        {
            _dropDownMenu.StateMachine.SendEvent(States.OneButtonDisappear);
        }
        
        public void MenuButton_Up()
        {
            _menuButton.StateMachine.SendEvent(States.Up);
        }
        
        /// <summary>
        /// buttonHolder2, buttonHolder1 and menuButton are searched inside dropDownMenu, so that
        /// node has to be found first.
        /// </summary>
        protected override void InitializeComponents()
        {
            _dropDownMenu = _sceneObject.FindById<ControlNode>("dropDownMenu");
            _buttonHolder2 = _dropDownMenu.FindById<ColorCorrectionNode>("buttonHolder2");
            _buttonHolder1 = _dropDownMenu.FindById<RenderStatesNode>("buttonHolder1");
            _menuButton = _dropDownMenu.FindById<ButtonNode>("menuButton");
            
            base.InitializeComponents();
        }

        public static class States
        {
            public const string Off = "off";
            public const string TwoButtons = "twoButtons";
            public const string OneButton = "oneButton";
            public const string TwoButtonsDisappear = "twoButtonsDisappear";
            public const string OneButtonDisappear = "oneButtonDisappear";
            public const string Up = "up";
        }
    }
}
