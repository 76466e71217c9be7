/*
 * Wraps a drop-down menu scene object and lets other code drive it and listen to its buttons.
 * InitializeComponents looks up the menu node and its buttons by id. OnInitialize then turns each
 * button's Clicked into a public event of this control, so it depends on the fields
 * InitializeComponents fills. The remaining public methods each send one named event to the state
 * machine of the menu or of a single button.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.Menu
{
    using System;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Widgets;
    using Slots.Common.Scene.Resources;
    using Slots.Common.Screen;
    /// <summary>
    /// The scene object at this path must contain a node with id dropDownMenu, and every button
    /// looked up in InitializeComponents must sit beneath it.
    /// </summary>
    [DynamicSceneResource("{FortunesOdyssey}/TopPanel/dropDown.object")]
    public class AlbumMenuUiControl : UiControl
    {
        /// <summary>
        /// Parent of every button lookup; its state machine receives the show and hide events for
        /// the whole menu and its sub-menus.
        /// </summary>
        protected ControlNode _dropDownMenu;
        /// <summary>
        /// Unlike the other buttons, no click of this one is forwarded as an event; it is only
        /// driven through FakeButton_Up.
        /// </summary>
        protected ButtonNode _fakeButton;
        protected ButtonNode _howToPlayBtn;
        protected ButtonNode _historyBtn;
        protected ButtonNode _prologueBtn;
        protected ButtonNode _storyBtn;
        protected ButtonNode _starConverterBtn;

        /// <summary>
        /// Each event carries no arguments and is raised through a null-conditional call, so a
        /// click with no subscriber does nothing.
        /// </summary>
        public event Action PrologueButtonClicked;
        public event Action HowToPlayButtonClicked;
        public event Action StoryButtonClicked;
        public event Action StarConverterVideoButtonClicked;
        /// <summary>
        /// Raised by the history button, not by a button with a matching name.
        /// </summary>
        public event Action RecentChestsButtonClicked;

        public AlbumMenuUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Each lambda reads the event field when the click happens, so handlers added after
            // initialization still receive clicks.
            _prologueBtn.Clicked += () => { PrologueButtonClicked?.Invoke(); };
            _howToPlayBtn.Clicked += () => { HowToPlayButtonClicked?.Invoke(); };
            _storyBtn.Clicked += () => { StoryButtonClicked?.Invoke(); };
            _starConverterBtn.Clicked += () => { StarConverterVideoButtonClicked?.Invoke(); };
            // The history button is the source of RecentChestsButtonClicked.
            _historyBtn.Clicked += () => { RecentChestsButtonClicked?.Invoke(); };
        }
        public void DropDownMenu_Default()
        {
            // The event names are written as literals here rather than taken from States, so
            // editing a constant there does not change what is sent.
            _dropDownMenu.StateMachine.SendEvent("default");
        }
        public void DropDownMenu_HideMenu()
        {
            _dropDownMenu.StateMachine.SendEvent("hideMenu");
        }
        public void DropDownMenu_ShowMenu()
        {
            _dropDownMenu.StateMachine.SendEvent("showMenu");
        }
        public void DropDownMenu_HidePathMenu()
        {
            _dropDownMenu.StateMachine.SendEvent("hidePathMenu");
        }
        public void DropDownMenu_ShowPathMenu()
        {
            _dropDownMenu.StateMachine.SendEvent("showPathMenu");
        }
        public void DropDownMenu_HideStarConverterMenu()
        {
            _dropDownMenu.StateMachine.SendEvent("hideStarConverterMenu");
        }
        public void DropDownMenu_ShowStarConverterMenu()
        {
            _dropDownMenu.StateMachine.SendEvent("showStarConverterMenu");
        }
        public void FakeButton_Up()
        {
            _fakeButton.StateMachine.SendEvent("up");
        }
        public void HowToPlayBtn_Up()
        {
            _howToPlayBtn.StateMachine.SendEvent("up");
        }
        /// <summary>
        /// The event name is spelled "hower" and must match the name used by the scene's state
        /// machine.
        /// </summary>
        public void HowToPlayBtn_Hower()
        {
            _howToPlayBtn.StateMachine.SendEvent("hower");
        }
        public void HistoryBtn_Up()
        {
            _historyBtn.StateMachine.SendEvent("up");
        }
        public void HistoryBtn_Hower()
        {
            _historyBtn.StateMachine.SendEvent("hower");
        }
        public void PrologueBtn_Up()
        {
            _prologueBtn.StateMachine.SendEvent("up");
        }
        public void PrologueBtn_Hower()
        {
            _prologueBtn.StateMachine.SendEvent("hower");
        }
        public void StoryBtn_Up()
        {
            _storyBtn.StateMachine.SendEvent("up");
        }
        public void StoryBtn_Hower()
        {
            _storyBtn.StateMachine.SendEvent("hower");
        }
        public void StarConverterBtn_Up()
        {
            _starConverterBtn.StateMachine.SendEvent("up");
        }
        public void StarConverterBtn_Hower()
        {
            _starConverterBtn.StateMachine.SendEvent("hower");
        }
        protected override void InitializeComponents()
        {
            // Buttons are searched under _dropDownMenu, so this lookup has to come first.
            _dropDownMenu = _sceneObject.FindById<ControlNode>("dropDownMenu");
            _fakeButton = _dropDownMenu.FindById<ButtonNode>("fakeButton");
            _howToPlayBtn = _dropDownMenu.FindById<ButtonNode>("howToPlayBtn");
            _historyBtn = _dropDownMenu.FindById<ButtonNode>("historyBtn");
            _prologueBtn = _dropDownMenu.FindById<ButtonNode>("prologueBtn");
            _storyBtn = _dropDownMenu.FindById<ButtonNode>("storyBtn");
            _starConverterBtn = _dropDownMenu.FindById<ButtonNode>("starConverterBtn");
            // The base call runs only after every field is assigned.
            base.InitializeComponents();
        }
        /// <summary>
        /// Mirrors the literal event names sent by the methods above.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string HideMenu = "hideMenu";
            public const string ShowMenu = "showMenu";
            public const string HidePathMenu = "hidePathMenu";
            public const string ShowPathMenu = "showPathMenu";
            public const string HideStarConverterMenu = "hideStarConverterMenu";
            public const string ShowStarConverterMenu = "showStarConverterMenu";
            public const string Up = "up";
            public const string Hower = "hower";
        }
    }
}
