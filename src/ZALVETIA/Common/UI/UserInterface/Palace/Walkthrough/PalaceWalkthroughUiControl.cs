/*
 * Ties a scene object, named by the SceneResource attribute, to a controller for the eleven-page
 * main walkthrough. InitializeComponents finds the named nodes. OnInitialize then turns touches on
 * the side bar, star, daily dash and claim widgets, next-button clicks, and a named animation
 * event into public C# events. ShowPageAsync and HidePageAsync map a 1-based page number to an
 * open or close event, post it to the walkthrough node's state machine and return that task.
 * SetStarsReward writes a number into a text node, and the Walkthrough_ and NextBtn_ methods send
 * single events to one state machine without awaiting.
 */
using Monosyne.Ext;
using Monosyne.Events;
using Monosyne.Events.Filters;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils.Localization.Stringsets;
using Slots.Common;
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
    /// here, so renaming an id there needs the matching string changed below.
    /// </summary>
    [SceneResource("Palace/Walkthrough/walkthroughMain.object")]

    public class PalaceWalkthroughUiControl : UiControl, IWalkthroughUi
    {
        /// <summary>
        /// Found directly under the root scene object and exposed read-only through TouchArea,
        /// while every other field is found inside _walkthrough.
        /// </summary>
        protected WidgetNode _touchArea;
        protected ControlNode _walkthrough;
        protected ButtonNode _nextBtn;
        protected WidgetNode _sideBarButton;
        /// <summary>
        /// SetStarsReward writes the reward count into this node's TextRenderer.
        /// </summary>
        protected LayeredBitmap2TextNode _dailyQuestStarsAmountTxt;
        protected WidgetNode _claim;
        protected WidgetNode _dailyDashPromo;
        protected WidgetNode _starButton;

        public WidgetNode TouchArea => _touchArea;

        /// <summary>
        /// OnStarsStartFlying comes from a named event seen by the walkthrough node's filters, not
        /// from a touch. The other five come from touches or clicks on the widgets above.
        /// </summary>
        public event Action OnStarsStartFlying;
        public event Action OnBuildClicked;
        public event Action OnItemClicked;
        public event Action OnDailyDashClicked;
        public event Action OnClaimBonusClicked;
        public event Action OnNextButtonClicked;

        /// <summary>
        /// Index i holds the open event for page i + 1, so this list's eleven entries limit valid
        /// page numbers to 1 through 11.
        /// </summary>
        private List<string> _openActionIds = new List<string>
        {
            States.OpenPage1,
            States.OpenPage2,
            States.OpenPage3,
            States.OpenPage4,
            States.OpenPage5,
            States.OpenPage6,
            States.OpenPage7,
            States.OpenPage8,
            States.OpenPage9,
            States.OpenPage10,
            States.OpenPage11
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
            States.ClosePage7,
            States.ClosePage8,
            States.ClosePage9,
            States.ClosePage10,
            States.ClosePage11
        };

        /// <summary>
        /// The root node goes to the base control, which assigns the _sceneObject searched in
        /// InitializeComponents.
        /// </summary>
        public PalaceWalkthroughUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            // The base runs first, and every subscription below dereferences a field that
            // InitializeComponents must already have assigned.
            base.OnInitialize();

            // The filter sits on _walkthrough rather than on this control, and matches events
            // named "startStarsFlyingAnimation" to raise OnStarsStartFlying.
            _walkthrough.EventFilters.Add(new EventFilterByEventName("startStarsFlyingAnimation", () => OnStarsStartFlying?.Invoke()));
            // Each of these four touch handlers raises its event and then calls e.Ignore() rather
            // than Accept(), unlike the leaves-bar control, which accepts star-button touches.
            _sideBarButton.TouchEvent += (sceneObject, e) =>
            {
                OnBuildClicked?.Invoke();
                e.Ignore();
            };

            _starButton.TouchEvent += (sceneObject, e) =>
            {
                OnItemClicked?.Invoke();
                e.Ignore();
            };

            _dailyDashPromo.TouchEvent += (sceneObject, e) =>
            {
                OnDailyDashClicked?.Invoke();
                e.Ignore();
            };

            _claim.TouchEvent += (sceneObject, e) =>
            {
                OnClaimBonusClicked?.Invoke();
                e.Ignore();
            };

            // A next-button click only raises OnNextButtonClicked, and nothing happens when no
            // handler is attached.
            _nextBtn.Clicked += () =>
            {
                OnNextButtonClicked?.Invoke();
            };

            // Every WheelEvent reaching this control's own filters is accepted.
            EventFilters.Add(new CaptureEventFilter<WheelEvent>(e => e.Accept()));
        }

        /// <summary>
        /// pageNumber is 1-based: ShowPageAsync(10) reads index 9 and posts "open_page_10". A value
        /// below 1 or above 11 makes the list indexer throw ArgumentOutOfRangeException before
        /// anything is posted.
        /// </summary>
        public Task ShowPageAsync(int pageNumber, CancellationToken token)
        {
            return _walkthrough.PostStateMachineEventAsync(_openActionIds[pageNumber - 1], token);
        }

        /// <summary>
        /// Mirrors ShowPageAsync with the close list, so HidePageAsync(1) posts "close_page_1", and
        /// the same 1 to 11 range applies.
        /// </summary>
        public Task HidePageAsync(int pageNumber, CancellationToken token)
        {
            return _walkthrough.PostStateMachineEventAsync(_closeActionIds[pageNumber - 1], token);
        }

        /// <summary>
        /// Replaces the text with the integer's ToString form, so 25 is shown as "25", with no
        /// prefix or padding added here.
        /// </summary>
        public void SetStarsReward(int starsAmount)
        {
            _dailyQuestStarsAmountTxt.TextRenderer.Text = starsAmount.ToString();
        }

        /// <summary>
        /// These send events with SendEvent and return nothing, unlike the two page methods, which
        /// hand back a task.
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
        public void Walkthrough_OpenPage8() => _walkthrough.StateMachine.SendEvent(States.OpenPage8);
        public void Walkthrough_Page8() => _walkthrough.StateMachine.SendEvent(States.Page8);
        public void Walkthrough_ClosePage8() => _walkthrough.StateMachine.SendEvent(States.ClosePage8);
        public void Walkthrough_OpenPage9() => _walkthrough.StateMachine.SendEvent(States.OpenPage9);
        public void Walkthrough_Page9() => _walkthrough.StateMachine.SendEvent(States.Page9);
        public void Walkthrough_ClosePage9() => _walkthrough.StateMachine.SendEvent(States.ClosePage9);
        public void Walkthrough_OpenPage10() => _walkthrough.StateMachine.SendEvent(States.OpenPage10);
        public void Walkthrough_Page10() => _walkthrough.StateMachine.SendEvent(States.Page10);
        public void Walkthrough_ClosePage10() => _walkthrough.StateMachine.SendEvent(States.ClosePage10);
        public void Walkthrough_OpenPage11() => _walkthrough.StateMachine.SendEvent(States.OpenPage11);
        public void Walkthrough_Page11() => _walkthrough.StateMachine.SendEvent(States.Page11);
        public void Walkthrough_ClosePage11() => _walkthrough.StateMachine.SendEvent(States.ClosePage11);

        /// <summary>
        /// These target the next button's own state machine. This control defines Up through Up2
        /// and Reset, fewer than the leaves-bar control.
        /// </summary>
        public void NextBtn_Up() => _nextBtn.StateMachine.SendEvent(States.Up);
        public void NextBtn_Up1() => _nextBtn.StateMachine.SendEvent(States.Up1);
        public void NextBtn_Up2() => _nextBtn.StateMachine.SendEvent(States.Up2);
        public void NextBtn_Reset() => _nextBtn.StateMachine.SendEvent(States.Reset);

        /// <summary>
        /// Every lookup after _walkthrough searches inside it, so _walkthrough must be assigned
        /// first. base.InitializeComponents runs only after all fields are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _touchArea = _sceneObject.FindById<WidgetNode>("touchArea");
            _walkthrough = _sceneObject.FindById<ControlNode>("walkthrough");
            _nextBtn = _walkthrough.FindById<ButtonNode>("nextBtn");
            _sideBarButton = _walkthrough.FindById<WidgetNode>("sideBarButton");
            _dailyQuestStarsAmountTxt = _walkthrough.FindById<LayeredBitmap2TextNode>("dailyQuestStarsAmountTxt");
            _claim = _walkthrough.FindById<WidgetNode>("claim");
            _dailyDashPromo = _walkthrough.FindById<WidgetNode>("dailyDashPromo");
            _starButton = _walkthrough.FindById<WidgetNode>("starButton");
            base.InitializeComponents();
        }

        /// <summary>
        /// These strings are the event names sent to the state machines above. The page events run
        /// from 1 to 11, matching the two action lists.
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
            public const string OpenPage8 = "open_page_8";
            public const string Page8 = "page_8";
            public const string ClosePage8 = "close_page_8";
            public const string OpenPage9 = "open_page_9";
            public const string Page9 = "page_9";
            public const string ClosePage9 = "close_page_9";
            public const string OpenPage10 = "open_page_10";
            public const string Page10 = "page_10";
            public const string ClosePage10 = "close_page_10";
            public const string OpenPage11 = "open_page_11";
            public const string Page11 = "page_11";
            public const string ClosePage11 = "close_page_11";
            public const string Up = "up";
            public const string Up1 = "up1";
            public const string Up2 = "up2";
            public const string Reset = "reset";
        }
    }
}
