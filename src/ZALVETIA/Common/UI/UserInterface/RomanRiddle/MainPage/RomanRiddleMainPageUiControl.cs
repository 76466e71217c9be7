/*
 * Runs a paged collection screen made of four slots per page and three pages. InitializeComponents
 * first looks up every scene node by id, searching under a parent node it has already found.
 * OnInitialize then wires the button clicks and builds slot-ordered action lists and page-keyed
 * dictionaries, which the base class overrides read by index. Each page shows its own four of
 * twelve set groups. A page change waits for the god content to disappear, switches every slot's
 * group state, then plays appear and calls OnPageShowed. Almost every other public method sends
 * one string event to one node's state machine.
 */
using System;
using System.Collections.Generic;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.Album;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Ext;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UI.UserInterface.RomanRiddle.MainPage
{
    /// <summary>
    /// Binds this control to the named scene object. Every id looked up in InitializeComponents has
    /// to exist in that scene under the parent node it is searched from.
    /// </summary>
    [SceneResource("RomanRiddle/Album/albumPage.object", SceneAspect.RenderUp)]
    public class RomanRiddleMainPageUiControl : AlbumUiControlBase
    {
        /// <summary>
        /// Event names sent to node state machines. Each value must match an event defined on the
        /// target node in the scene, so changing a string here without changing the scene breaks
        /// that transition. Several constants serve more than one node: Up goes to every button,
        /// and Init goes to bg, contentStates and godStates.
        /// </summary>
        public static class States
        {
            public const string Init = "init";
            public const string Hide = "hide";
            public const string Default = "default";
            public const string Idle = "idle";
            public const string IdleRepeat = "idle_repeat";
            public const string Disappear = "disappear";
            public const string Appear = "appear";
            public const string Uncollected = "uncollected";
            public const string Collected = "collected";
            /// <summary>
            /// Twelve group states, four per page. A slot's group number on a page is (page - 1) *
            /// 4 + slot; for example, page 3 slot 2 gives (3 - 1) * 4 + 2 = 10, so setsGroup10.
            /// </summary>
            public const string SetsGroup1 = "setsGroup1";
            public const string SetsGroup2 = "setsGroup2";
            public const string SetsGroup3 = "setsGroup3";
            public const string SetsGroup4 = "setsGroup4";
            public const string SetsGroup5 = "setsGroup5";
            public const string SetsGroup6 = "setsGroup6";
            public const string SetsGroup7 = "setsGroup7";
            public const string SetsGroup8 = "setsGroup8";
            public const string SetsGroup9 = "setsGroup9";
            public const string SetsGroup10 = "setsGroup10";
            public const string SetsGroup11 = "setsGroup11";
            public const string SetsGroup12 = "setsGroup12";
            public const string Up = "up";
            public const string HideCounter = "hide_counter";
            public const string ShowCounter = "show_counter";
            public const string HideComplete = "hide_complete";
            public const string ShowComplete = "show_complete";
            public const string CouterComplete = "couter_complete";
            public const string Dis = "dis";
            public const string Page1 = "page1";
            /// <summary>
            /// Dot transitions are named from-page then to-page. Only neighbouring pages have one,
            /// so no event moves directly between pages 1 and 3.
            /// </summary>
            public const string N1to2 = "1to2";
            public const string N2to1 = "2to1";
            public const string Page2 = "page2";
            public const string N2to3 = "2to3";
            public const string N3to2 = "3to2";
            public const string Page3 = "page3";
        }

        /// <summary>
        /// Raised when the fortune info button is clicked. With no subscriber the click has no
        /// effect, because the handler uses a null-conditional invoke.
        /// </summary>
        public event Action ProgressionTooltipClick;

        // mini game
        public ContainerNode MiniGameButtonHolder => _miniGameButtonHolder;

        // fortune wheel
        public ContainerNode GoddessWheelButtonHolder => _wheelHolder;

        /// <summary>
        /// Exposes the statueStates render node. The separate progressHolder container is returned
        /// by GetProgressionTooltipHolder instead.
        /// </summary>
        public ContainerNode ProgressionHolder => _statueStates;

        /// <summary>
        /// Maps page id 1..3 to the four actions that set each slot's groupsState for that page.
        /// Filled by InitializeKingdomsAnimation and read by SetupSetsGroup.
        /// </summary>
        private Dictionary<int, List<Action>> _setsGroupAnimations;
        /// <summary>
        /// Uncollected slot-root actions, index 0..3 for slot1..slot4. They pair with the base
        /// CollectedStates list by index.
        /// </summary>
        private List<Action> _notCollectedState;
        /// <summary>
        /// Hide actions for the complete badge, in the same 0..3 slot order as ShowCompleteBadge
        /// and ShowCompleteWithNewBadges.
        /// </summary>
        private List<Action> _notCompletedStateBadges;
        /// <summary>
        /// One list per page, each holding four actions in slot order. These are the values stored
        /// in _setsGroupAnimations.
        /// </summary>
        private List<Action> _group1SetsActions;
        private List<Action> _group2SetsActions;
        private List<Action> _group3SetsActions;

        /// <summary>
        /// Scene node references assigned in InitializeComponents. As reference-type fields they
        /// hold null until then, so no method that touches them may run earlier.
        /// </summary>
        protected ControlNode _bg;
        protected BoundsLayoutElementNode _scaleNode;
        protected WidgetNode _swipeArea;
        protected SpriteNode _bg_first;
        protected ControlNode _characterSpine;
        protected ControlNode _contentStates;
        protected RenderStatesNode _statueStates;
        protected ControlNode _godStates;
        protected RenderStatesNode _miniGameButtonHolder;
        protected ButtonNode _fortuneInfoBtn;
        protected RenderStatesNode _wheelHolder;
        protected ButtonNode _arrow_left;
        protected ButtonNode _arrow_right;
        protected ControlNode _navDots;
        protected ContainerNode _progressHolder;
        /// <summary>
        /// Four slot roots found under godStates. Each slot contains children with the same ids, so
        /// the per-slot fields below are found by searching under the matching slot root.
        /// </summary>
        protected ControlNode _slot4current;
        protected ControlNode _slot2current;
        protected ControlNode _slot3current;
        protected ControlNode _slot1current;
        protected SpriteNode _movieClip266;
        protected ControlNode _slot4currentgroupsState;
        protected ControlNode _slot2currentgroupsState;
        protected ControlNode _slot3currentgroupsState;
        protected ControlNode _slot1currentgroupsState;
        protected BitmapTextNode _slot4currentitemsCounter;
        protected BitmapTextNode _slot2currentitemsCounter;
        protected BitmapTextNode _slot3currentitemsCounter;
        protected BitmapTextNode _slot1currentitemsCounter;
        protected ButtonNode _slot4currentgroupBtn;
        protected ButtonNode _slot2currentgroupBtn;
        protected ButtonNode _slot3currentgroupBtn;
        protected ButtonNode _slot1currentgroupBtn;
        protected VideoSpriteNode _slot4currentsweep;
        protected VideoSpriteNode _slot2currentsweep;
        protected VideoSpriteNode _slot3currentsweep;
        protected VideoSpriteNode _slot1currentsweep;
        protected ControlNode _slot4currentcounterStatesContainer;
        protected ControlNode _slot2currentcounterStatesContainer;
        protected ControlNode _slot3currentcounterStatesContainer;
        protected ControlNode _slot1currentcounterStatesContainer;
        protected ControlNode _slot4currentcompleteStatesContainer;
        protected ControlNode _slot2currentcompleteStatesContainer;
        protected ControlNode _slot3currentcompleteStatesContainer;
        protected ControlNode _slot1currentcompleteStatesContainer;
        protected BitmapTextNode _slot4currentcounterStatesContainercounterNewItemsTxt;
        protected BitmapTextNode _slot2currentcounterStatesContainercounterNewItemsTxt;
        protected BitmapTextNode _slot3currentcounterStatesContainercounterNewItemsTxt;
        protected BitmapTextNode _slot1currentcounterStatesContainercounterNewItemsTxt;

        /// <summary>
        /// Hands the root node to the base class; this constructor resolves no nodes itself.
        /// </summary>
        public RomanRiddleMainPageUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Supplies the base class with the widget it treats as the swipe area. It is null until
        /// InitializeComponents has assigned it.
        /// </summary>
        protected override WidgetNode GetSwipeArea() => _swipeArea;

        /// <summary>
        /// Returns the progressHolder container that sits under contentStates. This is a different
        /// node from the one the ProgressionHolder property returns.
        /// </summary>
        public ContainerNode GetProgressionTooltipHolder()
        {
            return _progressHolder;
        }

        /// <summary>
        /// Runs base setup first, then wires the clicks and assigns the lists and dictionaries that
        /// the overrides below index into. Those overrides depend on this having run.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Each slot button is subscribed once per OnInitialize call. Running it twice would
            // add a second handler, and every click would then report twice.
            InitializeGroupButtons();

            _arrow_right.Clicked += OnNextPageClicked;
            _arrow_left.Clicked += OnPrevPageClicked;

            // The order of these calls does not matter: each one assigns its own lists or
            // dictionaries and none reads another's.
            InitializeKingdomsAnimation();
            InitializeNewCounters();
            InitializeItemsCounters();
            InitializeCompleteStates();
            InitializeSlider();
            InitializePages();

            // The fortune info button is the only source of ProgressionTooltipClick in this class.
            _fortuneInfoBtn.Clicked += OnMainPageTooltipClicked;
        }

        /// <summary>
        /// Each slot button passes a fixed 1-based number to OnSetOnPageClicked: slot1 passes 1 and
        /// slot4 passes 4. The per-slot lists built below are indexed 0..3.
        /// </summary>
        private void InitializeGroupButtons()
        {
            _slot1currentgroupBtn.Clicked += () => OnSetOnPageClicked(1);
            _slot2currentgroupBtn.Clicked += () => OnSetOnPageClicked(2);
            _slot3currentgroupBtn.Clicked += () => OnSetOnPageClicked(3);
            _slot4currentgroupBtn.Clicked += () => OnSetOnPageClicked(4);
        }

        /// <summary>
        /// Builds the new-item counter text nodes and their show and hide actions in slot order, so
        /// index 0 is slot1 and index 3 is slot4. The three lists must keep the same order, because
        /// ShowNewItemsAmount, ShowNewItemsEnabledState and ShowNewItemsDisabledState all index
        /// them with the same setId.
        /// </summary>
        private void InitializeNewCounters()
        {
            NewCounterText = new List<BitmapTextNode>
            {
                _slot1currentcounterStatesContainercounterNewItemsTxt,
                _slot2currentcounterStatesContainercounterNewItemsTxt,
                _slot3currentcounterStatesContainercounterNewItemsTxt,
                _slot4currentcounterStatesContainercounterNewItemsTxt,
            };

            NewCounterEnabledStates = new List<Action>
            {
                Slot1currentcounterStatesContainer_ShowCounter, Slot2currentcounterStatesContainer_ShowCounter,
                Slot3currentcounterStatesContainer_ShowCounter, Slot4currentcounterStatesContainer_ShowCounter
            };

            NewCounterDisabledStates = new List<Action>
            {
                Slot1currentcounterStatesContainer_HideCounter, Slot2currentcounterStatesContainer_HideCounter,
                Slot3currentcounterStatesContainer_HideCounter, Slot4currentcounterStatesContainer_HideCounter
            };
        }

        /// <summary>
        /// The item count text nodes in slot order, read by SetItemsCountInternal with an index of
        /// 0..3.
        /// </summary>
        private void InitializeItemsCounters()
        {
            ItemCounts = new List<BitmapTextNode>
            {
                _slot1currentitemsCounter, _slot2currentitemsCounter, _slot3currentitemsCounter,
                _slot4currentitemsCounter
            };
        }

        /// <summary>
        /// Builds five parallel slot-ordered lists: collected and uncollected states for each slot
        /// root, plus show, hide and with-new-items variants of the complete badge. An entry at
        /// index i in any of these lists must refer to slot i + 1.
        /// </summary>
        private void InitializeCompleteStates()
        {
            CollectedStates = new List<Action>
            {
                Slot1current_Collected, Slot2current_Collected,
                Slot3current_Collected, Slot4current_Collected
            };

            _notCollectedState = new List<Action>
            {
                Slot1current_Uncollected, Slot2current_Uncollected,
                Slot3current_Uncollected, Slot4current_Uncollected
            };

            ShowCompleteBadge = new List<Action>
            {
                Slot1currentcompleteStatesContainer_ShowComplete, Slot2currentcompleteStatesContainer_ShowComplete,
                Slot3currentcompleteStatesContainer_ShowComplete, Slot4currentcompleteStatesContainer_ShowComplete
            };

            _notCompletedStateBadges = new List<Action>
            {
                Slot1currentcompleteStatesContainer_HideComplete, Slot2currentcompleteStatesContainer_HideComplete,
                Slot3currentcompleteStatesContainer_HideComplete, Slot4currentcompleteStatesContainer_HideComplete
            };

            // The with-new-items badge sends couter_complete to each slot's
            // completeStatesContainer. ShowSetWithNewItemsCollectedState reads it by index.
            ShowCompleteWithNewBadges = new List<Action>
            {
                Slot1currentcompleteStatesContainer_CouterComplete, Slot2currentcompleteStatesContainer_CouterComplete,
                Slot3currentcompleteStatesContainer_CouterComplete, Slot4currentcompleteStatesContainer_CouterComplete
            };
        }

        /// <summary>
        /// Each key is the from-page digit followed by the to-page digit. For example, moving from
        /// page 2 to page 3 uses key 23 and plays NavDots_2to3. Only adjacent pages have entries,
        /// so a key such as 13 or 31 finds nothing.
        /// </summary>
        private void InitializeSlider()
        {
            DotsAnimations = new Dictionary<int, Action>
            {
                {12, NavDots_1to2},
                {23, NavDots_2to3},
                {32, NavDots_3to2},
                {21, NavDots_2to1}
            };
        }

        /// <summary>
        /// The resting dot state for each page id 1..3, alongside the transition map built in
        /// InitializeSlider.
        /// </summary>
        private void InitializePages()
        {
            NavDotsStates = new Dictionary<int, Action>
            {
                {1, NavDots_Page1},
                {2, NavDots_Page2},
                {3, NavDots_Page3}
            };
        }

        /// <summary>
        /// Each arrow has two events, up and dis. The base class decides which one applies; these
        /// overrides only forward the choice to the arrow node.
        /// </summary>
        protected override void ShowArrowLeftState()
        {
            ArrowLeft_Up();
        }

        protected override void ShowArrowLeftDisabledState()
        {
            ArrowLeft_Dis();
        }

        protected override void ShowArrowRightState()
        {
            ArrowRight_Up();
        }

        protected override void ShowArrowRightDisabledState()
        {
            ArrowRight_Dis();
        }

        /// <summary>
        /// setId indexes the slot-ordered list, so it must be 0..3; any other value makes the List
        /// indexer throw ArgumentOutOfRangeException. This sets the renderer's Number rather than
        /// its Text, so the count is passed as an int.
        /// </summary>
        protected override void ShowNewItemsAmount(int setId, int count)
        {
            NewCounterText[setId].TextRenderer.Number = count;
        }

        /// <summary>
        /// Shows the new-item counter for the slot at index setId; for example, setId 0 sends
        /// show_counter to slot1's counterStatesContainer.
        /// </summary>
        protected override void ShowNewItemsEnabledState(int setId)
        {
            NewCounterEnabledStates[setId].Invoke();
        }

        /// <summary>
        /// Hides the new-item counter for the slot at index setId, the counterpart of
        /// ShowNewItemsEnabledState.
        /// </summary>
        protected override void ShowNewItemsDisabledState(int setId)
        {
            NewCounterDisabledStates[setId].Invoke();
        }

        /// <summary>
        /// Writes the caller's text as given, with no formatting here; for example, setId 3 writes
        /// to slot4's itemsCounter.
        /// </summary>
        protected override void SetItemsCountInternal(int setId, string text)
        {
            ItemCounts[setId].TextRenderer.Text = text;
        }

        /// <summary>
        /// Chooses between two parallel lists. True sends collected to the slot root and false
        /// sends uncollected; for example, setId 2 with false sends uncollected to slot3current.
        /// </summary>
        protected override void SetGroupCollectedState(int setId, bool collected)
        {
            if (collected)
            {
                CollectedStates[setId].Invoke();
            }
            else
            {
                _notCollectedState[setId].Invoke();
            }
        }

        /// <summary>
        /// Shows the complete badge on the slot at setId, using the same 0..3 index as the other
        /// badge lists.
        /// </summary>
        protected override void ShowSetCollectedState(int setId)
        {
            ShowCompleteBadge[setId].Invoke();
        }

        /// <summary>
        /// Hides the complete badge on the slot at setId through _notCompletedStateBadges.
        /// </summary>
        protected override void ShowSetNotCollectedBadge(int setId)
        {
            _notCompletedStateBadges[setId].Invoke();
        }

        /// <summary>
        /// Puts the slot's complete badge into its couter_complete state, a third badge state
        /// beside show and hide.
        /// </summary>
        protected override void ShowSetWithNewItemsCollectedState(int setId)
        {
            ShowCompleteWithNewBadges[setId].Invoke();
        }

        /// <summary>
        /// List i holds the actions for page i and sends setsGroup (i - 1) * 4 + 1 through (i - 1)
        /// * 4 + 4 to slots 1..4. For example, page 2 sends setsGroup5, 6, 7 and 8.
        /// </summary>
        private void InitializeKingdomsAnimation()
        {
            _group1SetsActions = new List<Action>(new Action[]
            {
                Slot1currentgroupsState_SetsGroup1,
                Slot2currentgroupsState_SetsGroup2,
                Slot3currentgroupsState_SetsGroup3,
                Slot4currentgroupsState_SetsGroup4
            });

            _group2SetsActions = new List<Action>(new Action[]
            {
                Slot1currentgroupsState_SetsGroup5,
                Slot2currentgroupsState_SetsGroup6,
                Slot3currentgroupsState_SetsGroup7,
                Slot4currentgroupsState_SetsGroup8
            });

            _group3SetsActions = new List<Action>(new Action[]
            {
                Slot1currentgroupsState_SetsGroup9,
                Slot2currentgroupsState_SetsGroup10,
                Slot3currentgroupsState_SetsGroup11,
                Slot4currentgroupsState_SetsGroup12
            });

            // Keys are page ids 1..3. SetupSetsGroup uses the dictionary indexer, so any other
            // page id throws KeyNotFoundException.
            _setsGroupAnimations = new Dictionary<int, List<Action>>
            {
                {1, _group1SetsActions},
                {2, _group2SetsActions},
                {3, _group3SetsActions}
            };
        }

        /// <summary>
        /// Sets the slot group states for the starting page directly, without the disappear and
        /// appear sequence that ChangePageAnimation plays.
        /// </summary>
        public override void InitPageAnimation(int currentPageId)
        {
            SetupSetsGroup(currentPageId);
        }

        private void SetupSetsGroup(int currentPageId)
        {
            // Invokes the page's four actions in slot order; each one sends a single event to one
            // slot's groupsState node.
            _setsGroupAnimations[currentPageId].ForEach(x => x.Invoke());
        }

        /// <summary>
        /// Starts the switch and returns before it finishes. The rest runs in
        /// FinishDisappearPageAnimation after the disappear event has been awaited.
        /// </summary>
        public override void ChangePageAnimation(int currentPageId, int nextPageId, bool isNextSetsGroupOpened)
        {
            FinishDisappearPageAnimation(nextPageId);
        }

        /// <summary>
        /// Because this method is async void, the caller cannot await it, and the OnPageShowed call
        /// at its end is the point where the switch is reported as done.
        /// </summary>
        private async void FinishDisappearPageAnimation(int nextPageId)
        {
            // Waits for the god content's disappear to finish before changing groups, so the slots
            // take on the next page's set groups while hidden rather than in view.
            await _godStates.PostStateMachineEventAsync(States.Disappear);

            // For example, with nextPageId 3, slots 1..4 receive setsGroup9, 10, 11 and 12.
            SetupSetsGroup(nextPageId);

            // Appear is sent without awaiting, and OnPageShowed runs straight after it rather than
            // after the appear has completed.
            GodStates_Appear();
            OnPageShowed();
        }

        /// <summary>
        /// Forwards the fortune info button click to ProgressionTooltipClick subscribers.
        /// </summary>
        private void OnMainPageTooltipClicked()
        {
            ProgressionTooltipClick?.Invoke();
        }

        /// <summary>
        /// From here on, each public method sends one event from States to one node's state machine
        /// through SendEvent and returns. None of them awaits the transition.
        /// </summary>
        public void Bg_Init()
        {
            _bg.StateMachine.SendEvent(States.Init);
        }

        public void Bg_Hide()
        {
            _bg.StateMachine.SendEvent(States.Hide);
        }

        /// <summary>
        /// characterSpine is found under bg, so its default, idle and idle_repeat events affect a
        /// child of the background node.
        /// </summary>
        public void CharacterSpine_Default()
        {
            _characterSpine.StateMachine.SendEvent(States.Default);
        }

        public void CharacterSpine_Idle()
        {
            _characterSpine.StateMachine.SendEvent(States.Idle);
        }

        public void CharacterSpine_IdleRepeat()
        {
            _characterSpine.StateMachine.SendEvent(States.IdleRepeat);
        }

        /// <summary>
        /// contentStates is the parent used for the arrows, dots, holders and godStates lookups, so
        /// its init and hide events reach a node that contains all of them.
        /// </summary>
        public void ContentStates_Init()
        {
            _contentStates.StateMachine.SendEvent(States.Init);
        }

        public void ContentStates_Hide()
        {
            _contentStates.StateMachine.SendEvent(States.Hide);
        }

        /// <summary>
        /// godStates is the node under which all four slots were found, so its init, disappear,
        /// appear and hide events apply to the whole slot area.
        /// </summary>
        public void GodStates_Init()
        {
            _godStates.StateMachine.SendEvent(States.Init);
        }

        /// <summary>
        /// Returns without waiting. The page switch instead posts the same disappear event with
        /// PostStateMachineEventAsync, so that it can await completion.
        /// </summary>
        public void GodStates_Disappear()
        {
            _godStates.StateMachine.SendEvent(States.Disappear);
        }

        public void GodStates_Appear()
        {
            _godStates.StateMachine.SendEvent(States.Appear);
        }

        public void GodStates_Hide()
        {
            _godStates.StateMachine.SendEvent(States.Hide);
        }

        /// <summary>
        /// The slot4 block addresses the fourth slot and sits at index 3 in every slot-ordered
        /// list.
        /// </summary>
        public void Slot4current_Uncollected()
        {
            _slot4current.StateMachine.SendEvent(States.Uncollected);
        }

        public void Slot4current_Collected()
        {
            _slot4current.StateMachine.SendEvent(States.Collected);
        }

        public void Slot4currentgroupsState_SetsGroup1()
        {
            _slot4currentgroupsState.StateMachine.SendEvent(States.SetsGroup1);
        }

        public void Slot4currentgroupsState_SetsGroup2()
        {
            _slot4currentgroupsState.StateMachine.SendEvent(States.SetsGroup2);
        }

        public void Slot4currentgroupsState_SetsGroup3()
        {
            _slot4currentgroupsState.StateMachine.SendEvent(States.SetsGroup3);
        }

        /// <summary>
        /// The page lists give slot4 setsGroup4 on page 1, setsGroup8 on page 2 and setsGroup12 on
        /// page 3.
        /// </summary>
        public void Slot4currentgroupsState_SetsGroup4()
        {
            _slot4currentgroupsState.StateMachine.SendEvent(States.SetsGroup4);
        }

        public void Slot4currentgroupsState_SetsGroup5()
        {
            _slot4currentgroupsState.StateMachine.SendEvent(States.SetsGroup5);
        }

        public void Slot4currentgroupsState_SetsGroup6()
        {
            _slot4currentgroupsState.StateMachine.SendEvent(States.SetsGroup6);
        }

        public void Slot4currentgroupsState_SetsGroup7()
        {
            _slot4currentgroupsState.StateMachine.SendEvent(States.SetsGroup7);
        }

        public void Slot4currentgroupsState_SetsGroup8()
        {
            _slot4currentgroupsState.StateMachine.SendEvent(States.SetsGroup8);
        }

        public void Slot4currentgroupsState_SetsGroup9()
        {
            _slot4currentgroupsState.StateMachine.SendEvent(States.SetsGroup9);
        }

        public void Slot4currentgroupsState_SetsGroup10()
        {
            _slot4currentgroupsState.StateMachine.SendEvent(States.SetsGroup10);
        }

        public void Slot4currentgroupsState_SetsGroup11()
        {
            _slot4currentgroupsState.StateMachine.SendEvent(States.SetsGroup11);
        }

        public void Slot4currentgroupsState_SetsGroup12()
        {
            _slot4currentgroupsState.StateMachine.SendEvent(States.SetsGroup12);
        }

        /// <summary>
        /// Sends up to the slot's group button, the same event the arrow and fortune info buttons
        /// use.
        /// </summary>
        public void Slot4currentgroupBtn_Up()
        {
            _slot4currentgroupBtn.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// Reached through NewCounterDisabledStates at index 3.
        /// </summary>
        public void Slot4currentcounterStatesContainer_HideCounter()
        {
            _slot4currentcounterStatesContainer.StateMachine.SendEvent(States.HideCounter);
        }

        /// <summary>
        /// Reached through NewCounterEnabledStates at index 3.
        /// </summary>
        public void Slot4currentcounterStatesContainer_ShowCounter()
        {
            _slot4currentcounterStatesContainer.StateMachine.SendEvent(States.ShowCounter);
        }

        public void Slot4currentcompleteStatesContainer_HideComplete()
        {
            _slot4currentcompleteStatesContainer.StateMachine.SendEvent(States.HideComplete);
        }

        public void Slot4currentcompleteStatesContainer_ShowComplete()
        {
            _slot4currentcompleteStatesContainer.StateMachine.SendEvent(States.ShowComplete);
        }

        /// <summary>
        /// Reached through ShowCompleteWithNewBadges at index 3, as the third badge state beside
        /// show_complete and hide_complete.
        /// </summary>
        public void Slot4currentcompleteStatesContainer_CouterComplete()
        {
            _slot4currentcompleteStatesContainer.StateMachine.SendEvent(States.CouterComplete);
        }

        /// <summary>
        /// The slot2 block sits at index 1 in every slot-ordered list. The page lists give it
        /// setsGroup2, 6 and 10.
        /// </summary>
        public void Slot2current_Uncollected()
        {
            _slot2current.StateMachine.SendEvent(States.Uncollected);
        }

        public void Slot2current_Collected()
        {
            _slot2current.StateMachine.SendEvent(States.Collected);
        }

        public void Slot2currentgroupsState_SetsGroup1()
        {
            _slot2currentgroupsState.StateMachine.SendEvent(States.SetsGroup1);
        }

        public void Slot2currentgroupsState_SetsGroup2()
        {
            _slot2currentgroupsState.StateMachine.SendEvent(States.SetsGroup2);
        }

        public void Slot2currentgroupsState_SetsGroup3()
        {
            _slot2currentgroupsState.StateMachine.SendEvent(States.SetsGroup3);
        }

        public void Slot2currentgroupsState_SetsGroup4()
        {
            _slot2currentgroupsState.StateMachine.SendEvent(States.SetsGroup4);
        }

        public void Slot2currentgroupsState_SetsGroup5()
        {
            _slot2currentgroupsState.StateMachine.SendEvent(States.SetsGroup5);
        }

        public void Slot2currentgroupsState_SetsGroup6()
        {
            _slot2currentgroupsState.StateMachine.SendEvent(States.SetsGroup6);
        }

        public void Slot2currentgroupsState_SetsGroup7()
        {
            _slot2currentgroupsState.StateMachine.SendEvent(States.SetsGroup7);
        }

        public void Slot2currentgroupsState_SetsGroup8()
        {
            _slot2currentgroupsState.StateMachine.SendEvent(States.SetsGroup8);
        }

        public void Slot2currentgroupsState_SetsGroup9()
        {
            _slot2currentgroupsState.StateMachine.SendEvent(States.SetsGroup9);
        }

        public void Slot2currentgroupsState_SetsGroup10()
        {
            _slot2currentgroupsState.StateMachine.SendEvent(States.SetsGroup10);
        }

        public void Slot2currentgroupsState_SetsGroup11()
        {
            _slot2currentgroupsState.StateMachine.SendEvent(States.SetsGroup11);
        }

        public void Slot2currentgroupsState_SetsGroup12()
        {
            _slot2currentgroupsState.StateMachine.SendEvent(States.SetsGroup12);
        }

        public void Slot2currentgroupBtn_Up()
        {
            _slot2currentgroupBtn.StateMachine.SendEvent(States.Up);
        }

        public void Slot2currentcounterStatesContainer_HideCounter()
        {
            _slot2currentcounterStatesContainer.StateMachine.SendEvent(States.HideCounter);
        }

        public void Slot2currentcounterStatesContainer_ShowCounter()
        {
            _slot2currentcounterStatesContainer.StateMachine.SendEvent(States.ShowCounter);
        }

        public void Slot2currentcompleteStatesContainer_HideComplete()
        {
            _slot2currentcompleteStatesContainer.StateMachine.SendEvent(States.HideComplete);
        }

        public void Slot2currentcompleteStatesContainer_ShowComplete()
        {
            _slot2currentcompleteStatesContainer.StateMachine.SendEvent(States.ShowComplete);
        }

        public void Slot2currentcompleteStatesContainer_CouterComplete()
        {
            _slot2currentcompleteStatesContainer.StateMachine.SendEvent(States.CouterComplete);
        }

        /// <summary>
        /// The slot3 block sits at index 2 in every slot-ordered list. The page lists give it
        /// setsGroup3, 7 and 11.
        /// </summary>
        public void Slot3current_Uncollected()
        {
            _slot3current.StateMachine.SendEvent(States.Uncollected);
        }

        public void Slot3current_Collected()
        {
            _slot3current.StateMachine.SendEvent(States.Collected);
        }

        public void Slot3currentgroupsState_SetsGroup1()
        {
            _slot3currentgroupsState.StateMachine.SendEvent(States.SetsGroup1);
        }

        public void Slot3currentgroupsState_SetsGroup2()
        {
            _slot3currentgroupsState.StateMachine.SendEvent(States.SetsGroup2);
        }

        public void Slot3currentgroupsState_SetsGroup3()
        {
            _slot3currentgroupsState.StateMachine.SendEvent(States.SetsGroup3);
        }

        public void Slot3currentgroupsState_SetsGroup4()
        {
            _slot3currentgroupsState.StateMachine.SendEvent(States.SetsGroup4);
        }

        public void Slot3currentgroupsState_SetsGroup5()
        {
            _slot3currentgroupsState.StateMachine.SendEvent(States.SetsGroup5);
        }

        public void Slot3currentgroupsState_SetsGroup6()
        {
            _slot3currentgroupsState.StateMachine.SendEvent(States.SetsGroup6);
        }

        public void Slot3currentgroupsState_SetsGroup7()
        {
            _slot3currentgroupsState.StateMachine.SendEvent(States.SetsGroup7);
        }

        public void Slot3currentgroupsState_SetsGroup8()
        {
            _slot3currentgroupsState.StateMachine.SendEvent(States.SetsGroup8);
        }

        public void Slot3currentgroupsState_SetsGroup9()
        {
            _slot3currentgroupsState.StateMachine.SendEvent(States.SetsGroup9);
        }

        public void Slot3currentgroupsState_SetsGroup10()
        {
            _slot3currentgroupsState.StateMachine.SendEvent(States.SetsGroup10);
        }

        public void Slot3currentgroupsState_SetsGroup11()
        {
            _slot3currentgroupsState.StateMachine.SendEvent(States.SetsGroup11);
        }

        public void Slot3currentgroupsState_SetsGroup12()
        {
            _slot3currentgroupsState.StateMachine.SendEvent(States.SetsGroup12);
        }

        public void Slot3currentgroupBtn_Up()
        {
            _slot3currentgroupBtn.StateMachine.SendEvent(States.Up);
        }

        public void Slot3currentcounterStatesContainer_HideCounter()
        {
            _slot3currentcounterStatesContainer.StateMachine.SendEvent(States.HideCounter);
        }

        public void Slot3currentcounterStatesContainer_ShowCounter()
        {
            _slot3currentcounterStatesContainer.StateMachine.SendEvent(States.ShowCounter);
        }

        public void Slot3currentcompleteStatesContainer_HideComplete()
        {
            _slot3currentcompleteStatesContainer.StateMachine.SendEvent(States.HideComplete);
        }

        public void Slot3currentcompleteStatesContainer_ShowComplete()
        {
            _slot3currentcompleteStatesContainer.StateMachine.SendEvent(States.ShowComplete);
        }

        public void Slot3currentcompleteStatesContainer_CouterComplete()
        {
            _slot3currentcompleteStatesContainer.StateMachine.SendEvent(States.CouterComplete);
        }

        /// <summary>
        /// The slot1 block sits at index 0 in every slot-ordered list. The page lists give it
        /// setsGroup1, 5 and 9.
        /// </summary>
        public void Slot1current_Uncollected()
        {
            _slot1current.StateMachine.SendEvent(States.Uncollected);
        }

        public void Slot1current_Collected()
        {
            _slot1current.StateMachine.SendEvent(States.Collected);
        }

        public void Slot1currentgroupsState_SetsGroup1()
        {
            _slot1currentgroupsState.StateMachine.SendEvent(States.SetsGroup1);
        }

        public void Slot1currentgroupsState_SetsGroup2()
        {
            _slot1currentgroupsState.StateMachine.SendEvent(States.SetsGroup2);
        }

        public void Slot1currentgroupsState_SetsGroup3()
        {
            _slot1currentgroupsState.StateMachine.SendEvent(States.SetsGroup3);
        }

        public void Slot1currentgroupsState_SetsGroup4()
        {
            _slot1currentgroupsState.StateMachine.SendEvent(States.SetsGroup4);
        }

        public void Slot1currentgroupsState_SetsGroup5()
        {
            _slot1currentgroupsState.StateMachine.SendEvent(States.SetsGroup5);
        }

        public void Slot1currentgroupsState_SetsGroup6()
        {
            _slot1currentgroupsState.StateMachine.SendEvent(States.SetsGroup6);
        }

        public void Slot1currentgroupsState_SetsGroup7()
        {
            _slot1currentgroupsState.StateMachine.SendEvent(States.SetsGroup7);
        }

        public void Slot1currentgroupsState_SetsGroup8()
        {
            _slot1currentgroupsState.StateMachine.SendEvent(States.SetsGroup8);
        }

        public void Slot1currentgroupsState_SetsGroup9()
        {
            _slot1currentgroupsState.StateMachine.SendEvent(States.SetsGroup9);
        }

        public void Slot1currentgroupsState_SetsGroup10()
        {
            _slot1currentgroupsState.StateMachine.SendEvent(States.SetsGroup10);
        }

        public void Slot1currentgroupsState_SetsGroup11()
        {
            _slot1currentgroupsState.StateMachine.SendEvent(States.SetsGroup11);
        }

        public void Slot1currentgroupsState_SetsGroup12()
        {
            _slot1currentgroupsState.StateMachine.SendEvent(States.SetsGroup12);
        }

        public void Slot1currentgroupBtn_Up()
        {
            _slot1currentgroupBtn.StateMachine.SendEvent(States.Up);
        }

        public void Slot1currentcounterStatesContainer_HideCounter()
        {
            _slot1currentcounterStatesContainer.StateMachine.SendEvent(States.HideCounter);
        }

        public void Slot1currentcounterStatesContainer_ShowCounter()
        {
            _slot1currentcounterStatesContainer.StateMachine.SendEvent(States.ShowCounter);
        }

        public void Slot1currentcompleteStatesContainer_HideComplete()
        {
            _slot1currentcompleteStatesContainer.StateMachine.SendEvent(States.HideComplete);
        }

        public void Slot1currentcompleteStatesContainer_ShowComplete()
        {
            _slot1currentcompleteStatesContainer.StateMachine.SendEvent(States.ShowComplete);
        }

        public void Slot1currentcompleteStatesContainer_CouterComplete()
        {
            _slot1currentcompleteStatesContainer.StateMachine.SendEvent(States.CouterComplete);
        }

        /// <summary>
        /// Sends up to the fortune info button, whose click raises ProgressionTooltipClick.
        /// </summary>
        public void FortuneInfoBtn_Up()
        {
            _fortuneInfoBtn.StateMachine.SendEvent(States.Up);
        }

        public void ArrowLeft_Up()
        {
            _arrow_left.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// The dis event is what ShowArrowLeftDisabledState sends; ShowArrowRightDisabledState
        /// sends the same event to the right arrow.
        /// </summary>
        public void ArrowLeft_Dis()
        {
            _arrow_left.StateMachine.SendEvent(States.Dis);
        }

        public void ArrowRight_Up()
        {
            _arrow_right.StateMachine.SendEvent(States.Up);
        }

        public void ArrowRight_Dis()
        {
            _arrow_right.StateMachine.SendEvent(States.Dis);
        }

        /// <summary>
        /// Resting dot states, which NavDotsStates maps to page ids 1..3.
        /// </summary>
        public void NavDots_Page1()
        {
            _navDots.StateMachine.SendEvent(States.Page1);
        }

        /// <summary>
        /// Transition dot states, which DotsAnimations maps by from-to key; for example, 12 plays
        /// this one.
        /// </summary>
        public void NavDots_1to2()
        {
            _navDots.StateMachine.SendEvent(States.N1to2);
        }

        public void NavDots_2to1()
        {
            _navDots.StateMachine.SendEvent(States.N2to1);
        }

        public void NavDots_Page2()
        {
            _navDots.StateMachine.SendEvent(States.Page2);
        }

        public void NavDots_2to3()
        {
            _navDots.StateMachine.SendEvent(States.N2to3);
        }

        public void NavDots_3to2()
        {
            _navDots.StateMachine.SendEvent(States.N3to2);
        }

        public void NavDots_Page3()
        {
            _navDots.StateMachine.SendEvent(States.Page3);
        }
        
        /// <summary>
        /// Resolves every node before calling the base, so any base setup that reaches overrides
        /// such as GetSwipeArea finds the fields assigned. Each lookup searches under a parent node
        /// found earlier, so parents must stay ahead of their children. For example, the lookups
        /// run contentStates, then godStates, then slot1current, then slot1's groupsState.
        /// </summary>
        protected override void InitializeComponents()
        {
            // These three lookups search the scene object itself. Every later lookup searches from
            // one of the nodes found here.
            _bg = _sceneObject.FindById<ControlNode>("bg");
            _scaleNode = _sceneObject.FindById<BoundsLayoutElementNode>("scaleNode");
            _swipeArea = _sceneObject.FindById<WidgetNode>("swipeArea");
            // bg_first and characterSpine are looked up under bg, so bg must be resolved first.
            _bg_first = (_bg).FindById<SpriteNode>("bg_first");
            _characterSpine = (_bg).FindById<ControlNode>("characterSpine");
            // contentStates is searched under scaleNode, and most of the page's controls are then
            // found under contentStates.
            _contentStates = (_scaleNode).FindById<ControlNode>("contentStates");
            _statueStates = (_contentStates).FindById<RenderStatesNode>("statueStates");
            _godStates = (_contentStates).FindById<ControlNode>("godStates");
            _miniGameButtonHolder = (_contentStates).FindById<RenderStatesNode>("miniGameButtonHolder");
            _fortuneInfoBtn = (_contentStates).FindById<ButtonNode>("fortuneInfoBtn");
            _wheelHolder = (_contentStates).FindById<RenderStatesNode>("wheelHolder");
            _arrow_left = (_contentStates).FindById<ButtonNode>("arrow_left");
            _arrow_right = (_contentStates).FindById<ButtonNode>("arrow_right");
            _navDots = (_contentStates).FindById<ControlNode>("navDots");
            _progressHolder = (_contentStates).FindById<ContainerNode>("progressHolder");
            // The four slot roots are found under godStates, which is why the godStates events
            // apply to all of them.
            _slot4current = (_godStates).FindById<ControlNode>("slot4current");
            _slot2current = (_godStates).FindById<ControlNode>("slot2current");
            _slot3current = (_godStates).FindById<ControlNode>("slot3current");
            _slot1current = (_godStates).FindById<ControlNode>("slot1current");
            _movieClip266 = (_fortuneInfoBtn).FindById<SpriteNode>("MovieClip266");
            // The id groupsState exists once in each slot, so the search is scoped to each slot
            // root to get that slot's own node. Searching from a shared parent could not tell them
            // apart.
            _slot4currentgroupsState = (_slot4current).FindById<ControlNode>("groupsState");
            _slot2currentgroupsState = (_slot2current).FindById<ControlNode>("groupsState");
            _slot3currentgroupsState = (_slot3current).FindById<ControlNode>("groupsState");
            _slot1currentgroupsState = (_slot1current).FindById<ControlNode>("groupsState");
            _slot4currentitemsCounter = (_slot4current).FindById<BitmapTextNode>("itemsCounter");
            _slot2currentitemsCounter = (_slot2current).FindById<BitmapTextNode>("itemsCounter");
            _slot3currentitemsCounter = (_slot3current).FindById<BitmapTextNode>("itemsCounter");
            _slot1currentitemsCounter = (_slot1current).FindById<BitmapTextNode>("itemsCounter");
            _slot4currentgroupBtn = (_slot4current).FindById<ButtonNode>("groupBtn");
            _slot2currentgroupBtn = (_slot2current).FindById<ButtonNode>("groupBtn");
            _slot3currentgroupBtn = (_slot3current).FindById<ButtonNode>("groupBtn");
            _slot1currentgroupBtn = (_slot1current).FindById<ButtonNode>("groupBtn");
            _slot4currentsweep = (_slot4current).FindById<VideoSpriteNode>("sweep");
            _slot2currentsweep = (_slot2current).FindById<VideoSpriteNode>("sweep");
            _slot3currentsweep = (_slot3current).FindById<VideoSpriteNode>("sweep");
            _slot1currentsweep = (_slot1current).FindById<VideoSpriteNode>("sweep");
            _slot4currentcounterStatesContainer = (_slot4current).FindById<ControlNode>("counterStatesContainer");
            _slot2currentcounterStatesContainer = (_slot2current).FindById<ControlNode>("counterStatesContainer");
            _slot3currentcounterStatesContainer = (_slot3current).FindById<ControlNode>("counterStatesContainer");
            _slot1currentcounterStatesContainer = (_slot1current).FindById<ControlNode>("counterStatesContainer");
            _slot4currentcompleteStatesContainer = (_slot4current).FindById<ControlNode>("completeStatesContainer");
            _slot2currentcompleteStatesContainer = (_slot2current).FindById<ControlNode>("completeStatesContainer");
            _slot3currentcompleteStatesContainer = (_slot3current).FindById<ControlNode>("completeStatesContainer");
            _slot1currentcompleteStatesContainer = (_slot1current).FindById<ControlNode>("completeStatesContainer");
            // counterNewItemsTxt sits one level deeper, inside each slot's counterStatesContainer,
            // so those containers must be resolved before these lookups.
            _slot4currentcounterStatesContainercounterNewItemsTxt = (_slot4currentcounterStatesContainer).FindById<BitmapTextNode>("counterNewItemsTxt");
            _slot2currentcounterStatesContainercounterNewItemsTxt = (_slot2currentcounterStatesContainer).FindById<BitmapTextNode>("counterNewItemsTxt");
            _slot3currentcounterStatesContainercounterNewItemsTxt = (_slot3currentcounterStatesContainer).FindById<BitmapTextNode>("counterNewItemsTxt");
            _slot1currentcounterStatesContainercounterNewItemsTxt = (_slot1currentcounterStatesContainer).FindById<BitmapTextNode>("counterNewItemsTxt");
            
            // Called only after all fields here are assigned, so base setup that reads them
            // through overrides finds them set.
            base.InitializeComponents();
        }
    }
}
