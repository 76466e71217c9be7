/*
 * Ties a scene object, named by the SceneResource attribute, to a controller for the seven-page
 * leaves-bar walkthrough. InitializeComponents finds the named nodes, and OnInitialize then wires
 * the next button and star button to the OnNextClicked and OnItemClicked events, so those lookups
 * must already have filled the fields. ShowPageAsync and HidePageAsync map a 1-based page number
 * to an open or close event string, post it to the walkthrough node's state machine and return
 * that task. The Walkthrough_ and NextBtn_ methods send a single event straight to one state
 * machine, without awaiting.
 */
using Monosyne.Ext;
using Monosyne.Events;
using Monosyne.Events.Filters;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils.Localization.Stringsets;
using Slots.Common;
using Slots.Common.Scene.Media;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Palace.Walkthrough
{
    /// <summary>
    /// The ids passed to FindById in InitializeComponents are looked up in the object file named
    /// here, so an id renamed in that file must be renamed in those strings too.
    /// </summary>
    [SceneResource("Palace/Walkthrough/walkthroughLeavesBar.object")]
    public class PalaceLeavesBarWalkthroughUiControl : UiControl, IWalkthroughUi
    {
        /// <summary>
        /// Found directly under the root scene object rather than under _walkthrough, and exposed
        /// read-only through TouchArea.
        /// </summary>
        protected WidgetNode _touchArea;
        /// <summary>
        /// Every page event goes to this node's state machine, and every lookup except _touchArea
        /// searches beneath it.
        /// </summary>
        protected ControlNode _walkthrough;
        protected ButtonNode _nextBtn;
        protected WidgetNode _starButton;
        /// <summary>
        /// This field and the five after it form a nested chain: wheel_main holds wheel_rotate,
        /// which holds ring2 and itemz, and light_shine sits in light inside ring2.
        /// </summary>
        protected ContainerNode _wheel_main;
        protected ContainerNode _wheel_rotate;
        protected ContainerNode _ring2;
        protected ContainerNode _itemz;
        protected ContainerNode _light;
        protected ContainerNode _light_shine;

        public WidgetNode TouchArea => _touchArea;

        public event Action OnItemClicked;
        public event Action OnNextClicked;

        /// <summary>
        /// Index i holds the open event for page i + 1, so this list's seven entries limit valid
        /// page numbers to 1 through 7.
        /// </summary>
        private List<string> _openActionIds = new List<string>
        {
            States.OpenPage1,
            States.OpenPage2,
            States.OpenPage3,
            States.OpenPage4,
            States.OpenPage5,
            States.OpenPage6,
            States.OpenPage7
        };

        /// <summary>
        /// Kept in the same page order as _openActionIds, so one page number selects the matching
        /// open and close events.
        /// </summary>
        private List<string> _closeActionIds = new List<string>
        {
            States.ClosePage1,
            States.ClosePage2,
            States.ClosePage3,
            States.ClosePage4,
            States.ClosePage5,
            States.ClosePage6,
            States.ClosePage7
        };

        /// <summary>
        /// The root node goes to the base control, which assigns the _sceneObject searched in
        /// InitializeComponents.
        /// </summary>
        public PalaceLeavesBarWalkthroughUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            // The base runs first, and the handlers below dereference _nextBtn and _starButton,
            // which InitializeComponents must already have assigned.
            base.OnInitialize();

            // A click on the next button only raises OnNextClicked, and nothing happens when no
            // handler is attached.
            _nextBtn.Clicked += () =>
            {
                OnNextClicked?.Invoke();
            };

            // The touch is accepted after OnItemClicked is raised, whereas the main walkthrough
            // control ignores touches on its star button.
            _starButton.TouchEvent += (sceneObject, e) =>
            {
                OnItemClicked?.Invoke();
                e.Accept();
            };

            // Every WheelEvent reaching this control's filters is accepted.
            EventFilters.Add(new CaptureEventFilter<WheelEvent>(e => e.Accept()));
        }

        /// <summary>
        /// pageNumber is 1-based: ShowPageAsync(3) reads index 2 and posts "open_page_3". A value
        /// below 1 or above 7 makes the list indexer throw ArgumentOutOfRangeException before
        /// anything is posted.
        /// </summary>
        public Task ShowPageAsync(int pageNumber, CancellationToken token)
        {
            return _walkthrough.PostStateMachineEventAsync(_openActionIds[pageNumber - 1], token);
        }

        /// <summary>
        /// Mirrors ShowPageAsync with the close list, so HidePageAsync(7) posts "close_page_7", and
        /// the same 1 to 7 range applies.
        /// </summary>
        public Task HidePageAsync(int pageNumber, CancellationToken token)
        {
            return _walkthrough.PostStateMachineEventAsync(_closeActionIds[pageNumber - 1], token);
        }

        /// <summary>
        /// These send events with SendEvent and return nothing, unlike ShowPageAsync and
        /// HidePageAsync, which hand back a task.
        /// </summary>
        public void Walkthrough_Default() => _walkthrough.StateMachine.SendEvent(States.Default);
        public void Walkthrough_OpenPage1() => _walkthrough.StateMachine.SendEvent(States.OpenPage1);
        public void Walkthrough_Page1() => _walkthrough.StateMachine.SendEvent(States.Page1);
        public void Walkthrough_ClosePage1() => _walkthrough.StateMachine.SendEvent(States.ClosePage1);
        public void Walkthrough_OpenPage2() => _walkthrough.StateMachine.SendEvent(States.OpenPage2);
        public void Walkthrough_Page2() => _walkthrough.StateMachine.SendEvent(States.Page2);
        public void Walkthrough_ClosePage2() => _walkthrough.StateMachine.SendEvent(States.ClosePage2);
        public void Walkthrough_OpenPage3() => _walkthrough.StateMachine.SendEvent(States.OpenPage3);
        public void Walkthrough_Page3() => _walkthrough.StateMachine.SendEvent(States.Page3);
        public void Walkthrough_ClosePage3() => _walkthrough.StateMachine.SendEvent(States.ClosePage3);
        public void Walkthrough_OpenPage4() => _walkthrough.StateMachine.SendEvent(States.OpenPage4);
        public void Walkthrough_Page4() => _walkthrough.StateMachine.SendEvent(States.Page4);
        public void Walkthrough_ClosePage4() => _walkthrough.StateMachine.SendEvent(States.ClosePage4);
        public void Walkthrough_OpenPage5() => _walkthrough.StateMachine.SendEvent(States.OpenPage5);
        public void Walkthrough_Page5() => _walkthrough.StateMachine.SendEvent(States.Page5);
        public void Walkthrough_ClosePage5() => _walkthrough.StateMachine.SendEvent(States.ClosePage5);
        public void Walkthrough_OpenPage6() => _walkthrough.StateMachine.SendEvent(States.OpenPage6);
        public void Walkthrough_Page6() => _walkthrough.StateMachine.SendEvent(States.Page6);
        public void Walkthrough_ClosePage6() => _walkthrough.StateMachine.SendEvent(States.ClosePage6);
        public void Walkthrough_OpenPage7() => _walkthrough.StateMachine.SendEvent(States.OpenPage7);
        public void Walkthrough_Page7() => _walkthrough.StateMachine.SendEvent(States.Page7);
        public void Walkthrough_ClosePage7() => _walkthrough.StateMachine.SendEvent(States.ClosePage7);

        /// <summary>
        /// These target the next button's own state machine, not the walkthrough node's, so they
        /// change the button independently of the page shown.
        /// </summary>
        public void NextBtn_Up() => _nextBtn.StateMachine.SendEvent(States.Up);
        public void NextBtn_Up1() => _nextBtn.StateMachine.SendEvent(States.Up1);
        public void NextBtn_Reset() => _nextBtn.StateMachine.SendEvent(States.Reset);
        public void NextBtn_Up2() => _nextBtn.StateMachine.SendEvent(States.Up2);
        public void NextBtn_Up3() => _nextBtn.StateMachine.SendEvent(States.Up3);
        public void NextBtn_Up4() => _nextBtn.StateMachine.SendEvent(States.Up4);
        public void NextBtn_Up5() => _nextBtn.StateMachine.SendEvent(States.Up5);

        /// <summary>
        /// The lookups run in dependency order: each nested node is searched inside the node found
        /// before it, so moving a line above its parent's lookup would search a null field.
        /// base.InitializeComponents runs only after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _touchArea = _sceneObject.FindById<WidgetNode>("touchArea");
            _walkthrough = _sceneObject.FindById<ControlNode>("walkthrough");
            _nextBtn = _walkthrough.FindById<ButtonNode>("nextBtn");
            _starButton = _walkthrough.FindById<WidgetNode>("starButton");
            _wheel_main = _walkthrough.FindById<ContainerNode>("wheel_main");
            _wheel_rotate = _wheel_main.FindById<ContainerNode>("wheel_rotate");
            _ring2 = _wheel_rotate.FindById<ContainerNode>("ring2");
            _itemz = _wheel_rotate.FindById<ContainerNode>("itemz");
            _light = _ring2.FindById<ContainerNode>("light");
            _light_shine = _light.FindById<ContainerNode>("light_shine");
            base.InitializeComponents();
        }

        /// <summary>
        /// These strings are the event names sent to the state machines above.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string OpenPage1 = "open_page_1";
            public const string Page1 = "page_1";
            public const string ClosePage1 = "close_page_1";
            public const string OpenPage2 = "open_page_2";
            public const string Page2 = "page_2";
            public const string ClosePage2 = "close_page_2";
            public const string OpenPage3 = "open_page_3";
            public const string Page3 = "page_3";
            public const string ClosePage3 = "close_page_3";
            public const string OpenPage4 = "open_page_4";
            public const string Page4 = "page_4";
            public const string ClosePage4 = "close_page_4";
            public const string OpenPage5 = "open_page_5";
            public const string Page5 = "page_5";
            public const string ClosePage5 = "close_page_5";
            public const string OpenPage6 = "open_page_6";
            public const string Page6 = "page_6";
            public const string ClosePage6 = "close_page_6";
            public const string OpenPage7 = "open_page_7";
            public const string Page7 = "page_7";
            public const string ClosePage7 = "close_page_7";
            public const string Up = "up";
            public const string Up1 = "up1";
            public const string Reset = "reset";
            public const string Up2 = "up2";
            public const string Up3 = "up3";
            public const string Up4 = "up4";
            public const string Up5 = "up5";
        }
    }
}
