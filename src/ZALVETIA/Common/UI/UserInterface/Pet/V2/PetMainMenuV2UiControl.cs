/*
 * Fills a drop-down menu with up to three buttons and picks the menu's layout state from how many
 * were added. AddButton places each button into the next free holder node and counts as it goes;
 * Show reads that count to choose the one-, two- or three-button event, and Hide sends the off
 * event. OnInitialize must have filled both lookup tables before AddButton or Show is called,
 * otherwise every lookup misses and the calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Pet.V2
{
    using Screen = Slots.Common.Screen;

    [SceneResource(@"Pet/MainPage/dropDownMenuV2.object", SceneAspect.All)]
    [SuppressMessage("StyleCop.CSharp.SpecialRules", "SA1649:File name must match first type name", Justification = "Generated")]
    public class PetMainMenuV2UiControl : Slots.Common.Screen.UiControl
    {
        public PetMainMenuV2UiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Maps the zero-based slot index to its holder node; OnInitialize fills it with keys 0 to
        /// 2.
        /// </summary>
        private readonly IDictionary<int, ContainerNode> _buttonHolders = new Dictionary<int, ContainerNode>();
        /// <summary>
        /// Maps a button count to the action that sends the matching layout event; the keys are 1
        /// to 3, so a count of zero has no entry.
        /// </summary>
        private readonly IDictionary<int, Action> _showStates = new Dictionary<int, Action>();

        private int _addedButtonCounter;

        protected ControlNode _dropDownMenu;

        protected ColorCorrectionNode _buttonHolder3;

        protected ColorCorrectionNode _buttonHolder2;

        protected RenderStatesNode _buttonHolder1;

        public void AddButton(Screen.UiControl button)
        {
            // The counter is both the next slot index and the number of buttons placed. With three
            // buttons already added the counter is 3, no holder matches, and a fourth button is
            // not added and not counted.
            if (_buttonHolders.TryGetValue(_addedButtonCounter, out var buttonHolder))
            {
                _addedButtonCounter++;

                buttonHolder.AddChild(button);
            }
        }

        public void Show()
        {
            // With no buttons added the count is 0, GetShowState returns null and no event is
            // sent, so the menu keeps its current state.
            GetShowState()?.Invoke();
        }

        public void Hide()
        {
            DropDownMenu_Off();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _buttonHolders[0] = _buttonHolder1;
            _buttonHolders[1] = _buttonHolder2;
            _buttonHolders[2] = _buttonHolder3;

            _showStates[1] = DropDownMenu_OneButton;
            _showStates[2] = DropDownMenu_TwoButtons;
            _showStates[3] = DropDownMenu_ThreeButtons;
        }

        private Action GetShowState()
        {
            if (_showStates.TryGetValue(_addedButtonCounter, out var showState))
            {
                return showState;
            }

            return null;
        }

        public void DropDownMenu_Off()
        {
            _dropDownMenu.StateMachine.SendEvent("off");
        }

        public void DropDownMenu_ThreeButtons()
        {
            _dropDownMenu.StateMachine.SendEvent("three_buttons");
        }

        public void DropDownMenu_TwoButtons()
        {
            _dropDownMenu.StateMachine.SendEvent("two_buttons");
        }

        public void DropDownMenu_OneButton()
        {
            _dropDownMenu.StateMachine.SendEvent("one_button");
        }
        protected override void InitializeComponents()
        {
            _dropDownMenu = _sceneObject.FindById<ControlNode>("dropDownMenu");
            _buttonHolder3 = _dropDownMenu.FindById<ColorCorrectionNode>("buttonHolder3");
            _buttonHolder2 = _dropDownMenu.FindById<ColorCorrectionNode>("buttonHolder2");
            _buttonHolder1 = _dropDownMenu.FindById<RenderStatesNode>("buttonHolder1");

            base.InitializeComponents();
        }

        /// <summary>
        /// Contains names of the states of ControlNode DropDownMenu.
        /// </summary>
        public static class States
        {
            public const string Off = "off";
            public const string ThreeButtons = "three_buttons";
            public const string TwoButtons = "two_buttons";
            public const string OneButton = "one_button";
        }
    }
}
