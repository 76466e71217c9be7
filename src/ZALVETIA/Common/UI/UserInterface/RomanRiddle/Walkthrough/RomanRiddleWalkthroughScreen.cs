/*
 * Runs a five-page walkthrough by posting named events to two scene state machines: the content
 * area and a capsule inside the top panel. InitializeComponents looks up the scene nodes by id,
 * each child inside a parent found earlier. OnInitialize then sets the fakeBtn widget to accept
 * all touch events. WalkthroughActions builds a new list on each read, holding the five page
 * methods in order as cancellable tasks. Pages four and five post to both state machines at once.
 * The remaining public methods send one event each, synchronously and without a token.
 */
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.Walkthrough;
using ZALVETIA.Common.UI.UserInterface.WalkthroughCommon;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using static Monosyne.Fsm.BaseStateExtension;
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.RomanRiddle.Walkthrough
{
    /// <summary>
    /// The walkthrough screen for the album.
    /// </summary>
    [SceneResource("RomanRiddle/Walkthrough/walkthrough.object")]
    public class RomanRiddleWalkthroughScreen : LayoutUiControl, IAlbumWalkthroughScreen, IWalkthroughActionsProvider
    {
        /// <summary>
        /// Set in OnInitialize to accept every touch event.
        /// </summary>
        protected Monosyne.Scene.V3.Widgets.WidgetNode _fakeBtn;

        protected Monosyne.Scene.V3.Layout.BoundsLayoutElementNode _contentHolder;

        protected Monosyne.Scene.V3.Layout.BoundsLayoutElementNode _topHolder;

        /// <summary>
        /// Content-area state machine, and the target of every page method and every
        /// ContentStates_* method.
        /// </summary>
        protected ControlNode _contentStates;

        protected ProjectionSizeNode _topPanel;

        protected Monosyne.Scene.V3.Widgets.ButtonNode _collectBtn;

        protected RenderStatesNode _nextBtn1;

        protected Monosyne.Scene.V3.Widgets.ButtonNode _nextBtn;

        /// <summary>
        /// State machine under the top panel that holds the reward text and the capsule buttons.
        /// </summary>
        protected ControlNode _statesCapsule;

        protected BitmapTextNode _rewardTxt;

        protected Monosyne.Scene.V3.Widgets.ButtonNode _gotItBtn;

        /// <summary>
        /// Looked up with the id "nextBtn1", the same id as _nextBtn1, but searched under
        /// _statesCapsule instead of _contentStates.
        /// </summary>
        protected Monosyne.Scene.V3.Widgets.ButtonNode _statesCapsulenextBtn1;

        protected Monosyne.Scene.V3.Widgets.ButtonNode _nextBtn2;

        /// <inheritdoc />
        public List<Func<CancellationToken, Task>> WalkthroughActions => new List<Func<CancellationToken, Task>>()
            {
                ShowFirstWalkthroughPage,
                ShowSecondWalkthroughPage,
                ShowThirdWalkthroughPage,
                ShowFourthWalkthroughPage,
                ShowFifthWalkthroughPage,
            };

        /// <summary>
        /// Names of the state-machine events as constants. The methods below pass literal strings,
        /// so editing a constant here does not change what they send.
        /// </summary>
        public static class States
        {

            public const string Init = "init";

            public const string PotAppear = "potAppear";

            public const string PotAppearStatic = "potAppearStatic";

            public const string PotDisappear = "potDisappear";

            public const string GodAppear = "godAppear";

            public const string GodAppearStatic = "godAppearStatic";

            public const string GodDisappear = "godDisappear";

            public const string FortunaAppear = "fortunaAppear";

            public const string FortunaAppearStatic = "fortunaAppearStatic";

            public const string FortunaDisappear = "fortunaDisappear";

            public const string Fortuna2Appear = "fortuna2Appear";

            public const string Fortuna2AppearStatic = "fortuna2AppearStatic";

            public const string Fortuna2Disappear = "fortuna2Disappear";

            public const string Up = "up";

            public const string Appear = "appear";

            public const string AppearStatic = "appearStatic";

            public const string Next = "next";

            public const string NextStatic = "nextStatic";

            public const string Disappear = "disappear";
        }

        /// <summary>
        /// The scene node goes straight to the LayoutUiControl base.
        /// </summary>
        public RomanRiddleWalkthroughScreen(ContainerNode node) : base(node)
        {

        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Runs after base.OnInitialize and relies on _fakeBtn having been set in
            // InitializeComponents.
            _fakeBtn.AcceptAllTouchEvent();
        }

        public void SetReward(long reward)
        {
            // Overwrites the capsule's reward label with the value formatted by
            // ToCommaSeparatedString. Nothing else on this screen reads the reward.
            _rewardTxt.TextRenderer.Text = reward.ToCommaSeparatedString();
        }

        public Task ShowFirstWalkthroughPage(CancellationToken token)
        {
            // First page: its task completes when the content state machine finishes handling
            // potAppear, and the token can cancel the wait.
            return _contentStates.PostStateMachineEventAsync("potAppear", token);
        }

        public Task ShowSecondWalkthroughPage(CancellationToken token)
        {
            return _contentStates.PostStateMachineEventAsync("godAppear", token);
        }

        public Task ShowThirdWalkthroughPage(CancellationToken token)
        {
            // The third page sends a disappear event to the content state machine, not an appear
            // event.
            return _contentStates.PostStateMachineEventAsync("godDisappear", token);
        }

        public Task ShowFourthWalkthroughPage(CancellationToken token)
        {
            // Both posts start together. Task.WhenAll completes only when both finish, faults if
            // either faults, and the one token applies to both.
            return Task.WhenAll(
                _contentStates.PostStateMachineEventAsync("fortunaDisappear", token),
                _statesCapsule.PostStateMachineEventAsync("next", token)
                );
        }

        public Task ShowFifthWalkthroughPage(CancellationToken token)
        {
            // Last page: it hides the second fortuna content and the capsule together, awaiting
            // both.
            return Task.WhenAll(
                _contentStates.PostStateMachineEventAsync("fortuna2Disappear", token),
                _statesCapsule.PostStateMachineEventAsync("disappear", token)
                );
        }

        public void ContentStates_Init()
        {
            // The ContentStates_* methods call SendEvent directly, with no task or token, unlike
            // the page methods used by WalkthroughActions.
            _contentStates.StateMachine.SendEvent("init");
        }

        public void ContentStates_PotAppear()
        {
            _contentStates.StateMachine.SendEvent("potAppear");
        }

        public void ContentStates_PotAppearStatic()
        {
            _contentStates.StateMachine.SendEvent("potAppearStatic");
        }

        public void ContentStates_PotDisappear()
        {
            _contentStates.StateMachine.SendEvent("potDisappear");
        }

        public void ContentStates_GodAppear()
        {
            _contentStates.StateMachine.SendEvent("godAppear");
        }

        public void ContentStates_GodAppearStatic()
        {
            _contentStates.StateMachine.SendEvent("godAppearStatic");
        }

        public void ContentStates_GodDisappear()
        {
            _contentStates.StateMachine.SendEvent("godDisappear");
        }

        public void ContentStates_FortunaAppear()
        {
            _contentStates.StateMachine.SendEvent("fortunaAppear");
        }

        public void ContentStates_FortunaAppearStatic()
        {
            _contentStates.StateMachine.SendEvent("fortunaAppearStatic");
        }

        public void ContentStates_FortunaDisappear()
        {
            _contentStates.StateMachine.SendEvent("fortunaDisappear");
        }

        public void ContentStates_Fortuna2Appear()
        {
            _contentStates.StateMachine.SendEvent("fortuna2Appear");
        }

        public void ContentStates_Fortuna2AppearStatic()
        {
            _contentStates.StateMachine.SendEvent("fortuna2AppearStatic");
        }

        public void ContentStates_Fortuna2Disappear()
        {
            _contentStates.StateMachine.SendEvent("fortuna2Disappear");
        }

        public void CollectBtn_Up()
        {
            // The button methods each send "up" to that button's own state machine.
            _collectBtn.StateMachine.SendEvent("up");
        }

        public void NextBtn_Up()
        {
            _nextBtn.StateMachine.SendEvent("up");
        }

        public void StatesCapsule_Init()
        {
            // The StatesCapsule_* methods send their events synchronously to the capsule, parallel
            // to the ContentStates_* methods.
            _statesCapsule.StateMachine.SendEvent("init");
        }

        public void StatesCapsule_Appear()
        {
            _statesCapsule.StateMachine.SendEvent("appear");
        }

        public void StatesCapsule_AppearStatic()
        {
            _statesCapsule.StateMachine.SendEvent("appearStatic");
        }

        public void StatesCapsule_Next()
        {
            _statesCapsule.StateMachine.SendEvent("next");
        }

        public void StatesCapsule_NextStatic()
        {
            _statesCapsule.StateMachine.SendEvent("nextStatic");
        }

        public void StatesCapsule_Disappear()
        {
            _statesCapsule.StateMachine.SendEvent("disappear");
        }

        public void GotItBtn_Up()
        {
            _gotItBtn.StateMachine.SendEvent("up");
        }

        public void StatesCapsulenextBtn1_Up()
        {
            _statesCapsulenextBtn1.StateMachine.SendEvent("up");
        }

        public void NextBtn2_Up()
        {
            _nextBtn2.StateMachine.SendEvent("up");
        }

        protected override void InitializeComponents()
        {
            // Lookups run parents first, because _contentStates, _topPanel and _statesCapsule are
            // later searched for their children; base.InitializeComponents runs only after every
            // field is assigned.
            _fakeBtn = _sceneObject.FindById<WidgetNode>("fakeBtn");
            _contentHolder = _sceneObject.FindById<BoundsLayoutElementNode>("contentHolder");
            _topHolder = _sceneObject.FindById<BoundsLayoutElementNode>("topHolder");
            _contentStates = _contentHolder.FindById<ControlNode>("contentStates");
            _topPanel = _topHolder.FindById<ProjectionSizeNode>("topPanel");
            _collectBtn = _contentStates.FindById<ButtonNode>("collectBtn");
            _nextBtn1 = _contentStates.FindById<RenderStatesNode>("nextBtn1");
            _nextBtn = _contentStates.FindById<ButtonNode>("nextBtn");
            _statesCapsule = _topPanel.FindById<ControlNode>("statesCapsule");
            _rewardTxt = _statesCapsule.FindById<BitmapTextNode>("rewardTxt");
            _gotItBtn = _statesCapsule.FindById<ButtonNode>("gotItBtn");
            // The same "nextBtn1" id as the RenderStatesNode above, here resolved as a ButtonNode
            // inside the capsule.
            _statesCapsulenextBtn1 = _statesCapsule.FindById<ButtonNode>("nextBtn1");
            _nextBtn2 = _statesCapsule.FindById<ButtonNode>("nextBtn2");
            base.InitializeComponents();
        }
    }
}
