/*
 * Shows a three-page information popup. The page buttons, the left and right arrows and swipes on
 * the Pages widget all end in PageButtonClicked. That method stores the page index in _page, posts
 * the matching page state to Pages, and enables or disables each arrow depending on whether the
 * page is at an end. The arrow and swipe handlers change _page themselves before making that call.
 * Every open goes back to page 0 through the OnOpened subscription.
 */
using System;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Monosyne.Ext;
using Monosyne.Events;
using Monosyne.Input;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UserInterface.Popups
{
    [SceneResource("Popups/sceneInfoMachineManagement.object")]
    public class MachineManagementInfoPopup : PopupV3<bool>
    {
        /// <summary>
        /// Index of the page on show, from 0 to 2. The arrow and swipe handlers stop at 0 and 2, so
        /// GetState never receives any other value from them.
        /// </summary>
        private int _page;

        public MachineManagementInfoPopup(ContainerNode node) : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _page0Btn.Clicked += () => PageButtonClicked(0);
            _page1Btn.Clicked += () => PageButtonClicked(1);
            _page2Btn.Clicked += () => PageButtonClicked(2);

            // The arrows step _page in place, then pass the new value. On page 2, for example, the
            // left arrow sets _page to 1 and calls PageButtonClicked(1). At an end the same page
            // is passed again, which re-posts its state unchanged.
            _goToLeftBtn.Clicked += () => PageButtonClicked(_page != 0 ? --_page : 0);
            _goToRightBtn.Clicked += () => PageButtonClicked(_page != 2 ? ++_page : 2);

            // Reset runs on every Open, so the popup always reopens on the first page, whatever
            // page was shown when it last closed.
            OnOpened += OnShow;

            _pages.Disabled = false;
            _pages.TouchEvent += OnPagesTouchEvent;

            // Initial state is page 0, with the left arrow posted "dis" and the right arrow posted
            // "up".
            PageButtonClicked(0);
        }

        private void OnPagesTouchEvent(WidgetNode so, AbstractTouchEvent e)
        {
            // The type check is exact, so only SwipeEvent itself passes and not any subclass of
            // it. Taps and all other touch events fall through with no effect.
            if (e.GetType() == typeof(SwipeEvent))
            {
                var swipeDirection = ((SwipeEvent) e).Direction;
                switch (swipeDirection)
                {
                    // A left swipe moves forward and a right swipe moves back, the reverse of the
                    // arrow names. Both stop at the first and last page.
                    case SwipeDirection.Left:
                        PageButtonClicked(_page != 2 ? ++_page : 2);
                        break;
                    case SwipeDirection.Right:
                        PageButtonClicked(_page != 0 ? --_page : 0);
                        break;
                }
            }
        }

        public void OnShow()
        {
            PageButtonClicked(0);
        }

        /// <summary>
        /// Single place where the page changes, so the page state and the arrow states always stay
        /// in step. Page 0 gives left "dis" and right "up". Page 1 gives both "up". Page 2 gives
        /// left "up" and right "dis".
        /// </summary>
        private void PageButtonClicked(int page)
        {
            _page = page;
            // An index outside 0 to 2 makes GetState throw, but only after _page has already been
            // overwritten with that index.
            _pages.PostStateMachineEvent(InfoState.GetState(page));

            _goToLeftBtn.PostStateMachineEvent(_page != 0 ? BtnState.Enabled : BtnState.Disabled);
            _goToRightBtn.PostStateMachineEvent(_page != 2 ? BtnState.Enabled : BtnState.Disabled);
        }

        /// <summary>
        /// Maps a page index to the event name that the Pages state machine expects. The strings
        /// match the Page constants in States.
        /// </summary>
        private static class InfoState
        {
            internal static readonly string Page0 = "page0";
            internal static readonly string Page1 = "page1";
            internal static readonly string Page2 = "page2";

            internal static string GetState(int index)
            {
                switch (index)
                {
                    case 0:
                        return Page0;
                    case 1:
                        return Page1;
                    case 2:
                        return Page2;
                    default:
                        throw new IndexOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Event names for the arrow buttons. They are the same strings as States.Up and
        /// States.Dis.
        /// </summary>
        private static class BtnState
        {
            internal static readonly string Enabled = "up";
            internal static readonly string Disabled = "dis";
        }

        /// <summary>
        /// Names of the states in the scene object, given as constants. The code in this class does
        /// not read them.
        /// </summary>
        public static class States
        {
            public const string Up = "up";
            public const string Dis = "dis";
            public const string Page0 = "page0";
            public const string Page1 = "page1";
            public const string Page2 = "page2";
        }

        #region SceneObject

        /// <summary>
        /// Each SceneObject helper sends one fixed event straight to one node's state machine.
        /// </summary>
        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }

        public void Page0Btn_Up()
        {
            _page0Btn.StateMachine.SendEvent("up");
        }

        public void Page1Btn_Up()
        {
            _page1Btn.StateMachine.SendEvent("up");
        }

        public void Page2Btn_Up()
        {
            _page2Btn.StateMachine.SendEvent("up");
        }

        public void GoToLeftBtn_Up()
        {
            _goToLeftBtn.StateMachine.SendEvent("up");
        }

        public void GoToLeftBtn_Dis()
        {
            _goToLeftBtn.StateMachine.SendEvent("dis");
        }

        public void GoToRightBtn_Up()
        {
            _goToRightBtn.StateMachine.SendEvent("up");
        }

        public void GoToRightBtn_Dis()
        {
            _goToRightBtn.StateMachine.SendEvent("dis");
        }

        public void Pages_Page0()
        {
            _pages.StateMachine.SendEvent("page0");
        }

        public void Pages_Page1()
        {
            _pages.StateMachine.SendEvent("page1");
        }

        public void Pages_Page2()
        {
            _pages.StateMachine.SendEvent("page2");
        }

        protected ControlNode _infoMachineManagement;
        protected ButtonNode _closeBtn;
        protected ButtonNode _page0Btn;
        protected ButtonNode _page1Btn;
        protected ButtonNode _page2Btn;
        protected ButtonNode _goToLeftBtn;
        protected ButtonNode _goToRightBtn;
        protected WidgetNode _pages;
        protected ControlNode _popup_bounds;
        protected BitmapTextNode _titleText;
        protected BitmapTextNode _line0;
        protected BitmapTextNode _line1;
        protected BitmapTextNode _line2;
        protected BitmapTextNode _line3;
        protected BitmapTextNode _line4;
        protected BitmapTextNode _line5;

        /// <summary>
        /// Buttons and Pages are found under the InfoMachineManagement root. The title and line
        /// nodes are found inside Pages, so Pages has to be resolved before them. Base
        /// initialization runs after every field has been assigned.
        /// </summary>
        protected override void InitializeComponents()
        {
            _infoMachineManagement = _sceneObject.FindById<ControlNode>("InfoMachineManagement");
            _closeBtn = _infoMachineManagement.FindById<ButtonNode>("CloseBtn");
            _page0Btn = _infoMachineManagement.FindById<ButtonNode>("Page0Btn");
            _page1Btn = _infoMachineManagement.FindById<ButtonNode>("Page1Btn");
            _page2Btn = _infoMachineManagement.FindById<ButtonNode>("Page2Btn");
            _goToLeftBtn = _infoMachineManagement.FindById<ButtonNode>("GoToLeftBtn");
            _goToRightBtn = _infoMachineManagement.FindById<ButtonNode>("GoToRightBtn");
            _pages = _infoMachineManagement.FindById<WidgetNode>("Pages");
            _popup_bounds = _infoMachineManagement.FindById<ControlNode>("popup_bounds");
            _titleText = _pages.FindById<BitmapTextNode>("TitleText");
            _line0 = _pages.FindById<BitmapTextNode>("line0");
            _line1 = _pages.FindById<BitmapTextNode>("line1");
            _line2 = _pages.FindById<BitmapTextNode>("line2");
            _line3 = _pages.FindById<BitmapTextNode>("line3");
            _line4 = _pages.FindById<BitmapTextNode>("line4");
            _line5 = _pages.FindById<BitmapTextNode>("line5");
            base.InitializeComponents();
        }

        #endregion SceneObject
    }

}
