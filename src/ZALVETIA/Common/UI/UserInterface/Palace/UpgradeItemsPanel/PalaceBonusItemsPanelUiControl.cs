/*
 * Builds the palace bonus panel from its scene object and exposes it to callers.
 * InitializeComponents looks up named child nodes into the fields. OnInitialize relies on those
 * fields: it wires button clicks to the public events and moves the bonus items holder and the
 * chapter avatar bar into new scroll areas. Callers add and remove item controls, which resizes
 * the items scroll content. Callers also drive the panel, status message, dim and walkthrough
 * effects, either through task-returning methods that post a state event with a cancellation token
 * or through fire-and-forget SendEvent helpers.
 */
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Palace.Walkthrough;

namespace ZALVETIA.Common.UI.UserInterface.Palace.UpgradeItemsPanel
{

    [SceneResource("Palace/UiComponents/bonusRoundBar.object")]
    public class PalaceBonusItemsPanelUiControl : UiControl, IPalaceItemsPanelUiControl, IDimableWalkthroughComponent
    {
        /// <summary>
        /// Ui controller state identifiers
        /// </summary>
        public static class States
        {
            /// <summary>
            /// These strings are used both as events sent to the widgets' state machines and as
            /// state names checked with IsInState, so entering a state and testing for it use the
            /// same constant.
            /// </summary>
            public const string Default = "default";

            public const string Show = "show";

            public const string Hide = "hide";

            public const string Done = "done";

            public const string Up = "up";

            public const string Dis = "dis";

            public const string On = "on";

            public const string Off = "off";

            public const string Dimmed = "dimmed";
        }
        #region Snapshot of PalaceBonusItemsPanelUiControl widgets

        /// <summary>
        /// Every widget field stays null until InitializeComponents assigns it by id; none of them
        /// is set anywhere else.
        /// </summary>
        protected ControlNode _panel;

        protected ControlNode _itemSize;

        protected ContainerNode _panelShow;

        protected ControlNode _progressStatusMsg;

        protected ButtonNode _itemsNextBtn;

        protected ButtonNode _itemsPrevBtn;

        protected ButtonNode _closePanelBtn;

        protected LinearLayoutGroupNode _bonusItemsHolder;

        protected ControlNode _contentPlaceHolder;

        protected ControlNode _dim;

        protected ControlNode _chapterIconsBarDim;

        protected ControlNode _fakeButton;

        protected ControlNode _additionalEffectForBtn;

        protected ControlNode _additionalEffectForHoryzontalBtn;

        protected ContainerNode _chapterIconsBarBg;

        protected LinearLayoutGroupNode _chapterAvatarsHolder;

        protected ButtonNode _chaptersNextBtn;

        protected ButtonNode _chaptersPrevBtn;

        protected WidgetNode _chapterIconBarSwipeArea;

        protected ControlNode _walkthroughFx;

        /// <summary>
        /// This field and the next are found with the same id, "walktrhoughFx", each under a
        /// different chapter button.
        /// </summary>
        protected ControlNode _chaptersNextBtnwalktrhoughFx;

        protected ControlNode _chaptersPrevBtnwalktrhoughFx;

        #endregion

        /// <summary>
        /// Reads the live Active flag of the panelShow container; OnItemsActiveChanged is raised on
        /// every change to that flag once OnInitialize has run.
        /// </summary>
        public bool ItemsHolderActive => _panelShow.Active;

        public event Action OnItemsActiveChanged;

        public ButtonNode ClosePanelButton => _closePanelBtn;

        public ControlNode ContentHolder => _contentPlaceHolder;

        public ControlNode ItemsSizeTemplate => _itemSize;

        /// <summary>
        /// Uses the literal "show", the same value as States.Show, so it is true only while the
        /// panel's state machine reports that exact state.
        /// </summary>
        public bool PanelIsOpened => _panel.IsInState("show");

        public WidgetNode SwipeArea => _chapterIconBarSwipeArea;

        /// <summary>
        /// After OnInitialize this node no longer sits under its scene parent: it is the content of
        /// RouleteScrollNode.
        /// </summary>
        public LinearLayoutGroupNode RouleteBar => _chapterAvatarsHolder;

        /// <summary>
        /// Assigned once in OnInitialize and null before it runs.
        /// </summary>
        public ScrollAreaNode ContentScrollNode { get; private set; }

        public ScrollAreaNode RouleteScrollNode { get; private set; }

        public event Action OnCharacterUpClicked;
        public event Action OnCharacterDownClicked;
        public event Action OnNextScrollClicked;

        public event Action OnPrevScrollClicked;

        /// <summary>
        /// Raised when the content scroll area scrolls and after each item insert or removal,
        /// because those recompute the content size.
        /// </summary>
        public event Action OnDisplayedContentPositionChanged;

        public PalaceBonusItemsPanelUiControl(AbstractNode rootNode) : base(rootNode) { }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The new value is discarded, so listeners must read ItemsHolderActive to learn the
            // current state.
            _panelShow.ActiveChanged += _ => { OnItemsActiveChanged?.Invoke(); };
            CreateContentScrollNode();
            CreateRouleteScrollNode();

            // Chapter next raises OnCharacterDownClicked and chapter previous raises
            // OnCharacterUpClicked.
            _chaptersNextBtn.Clicked += () => { OnCharacterDownClicked?.Invoke(); };
            _chaptersPrevBtn.Clicked += () => { OnCharacterUpClicked?.Invoke(); };


            // Both item scroll buttons start disabled; only ItemsNextBtn_Up and ItemsPrevBtn_Up
            // enable them again, and ShowItemsCompletedState disables them.
            ItemsNextBtn_Dis();
            ItemsPrevBtn_Dis();
        }

        private void CreateContentScrollNode()
        {
            // Starts with an empty size; the real content size is set by UpdateScrollNode when
            // items are added or removed.
            ContentScrollNode = new ScrollAreaNode(Game, Size.Empty, 0);
            ContentScrollNode.Scroll += _ => OnDisplayedContentPositionChanged?.Invoke();

            _itemsPrevBtn.Clicked  += () => OnPrevScrollClicked?.Invoke();
            _itemsNextBtn.Clicked  += () => OnNextScrollClicked?.Invoke();

            // The holder is detached from its scene parent, placed inside the scroll area, and the
            // scroll area is placed under the content placeholder. From then on the holder is
            // positioned by the scroll area rather than by its original scene parent.
            _bonusItemsHolder.Parent.RemoveChild(_bonusItemsHolder);
            ContentScrollNode.AddContent(_bonusItemsHolder);
            // The holder takes the scroll area's content size as it is at this point, which is
            // still empty.
            _bonusItemsHolder.SetSize(ContentScrollNode.ContentSize);
            
            ContentHolder.AddChild(ContentScrollNode);
        }

        private void CreateRouleteScrollNode()
        {
            // The parent is read before RemoveChild so the scroll area can be added where the bar
            // used to be. Its content size stays 0 by 0 here, and nothing in this class changes
            // it.
            RouleteScrollNode = new ScrollAreaNode(RouleteBar.Game, new Size(0,0), 0);
            var parent = RouleteBar.Parent;
            parent.RemoveChild(RouleteBar);
            RouleteScrollNode.AddContent(RouleteBar);
            RouleteBar.SetSize(RouleteScrollNode.ContentSize);
            parent.AddChild(RouleteScrollNode);
        }


        private void UpdateScrollNode()
        {
            // Width is the template item width times the number of holder children, and height is
            // the template height. For example, a 200×150 template with 4 items gives 800×150.
            // With no items the width is 0.
            ContentScrollNode.ContentSize = new Size(ItemsSizeTemplate.BoundingRect.Width * _bonusItemsHolder.Children.Count, ItemsSizeTemplate.BoundingRect.Height);
            // Listeners are told the visible content may have moved because the content width just
            // changed.
            OnDisplayedContentPositionChanged?.Invoke();
        }

        public void InsertItem(LayoutElementUiControl item)
        {
            _bonusItemsHolder.AddLayoutElementAsChild(item);
            UpdateScrollNode();
        }

        public void RemoveItem(LayoutElementUiControl item)
        {
            // The removed item is disposed, so the caller must not reuse it after this call.
            _bonusItemsHolder.RemoveChild(item, ComponentRemoveMode.Dispose);
            UpdateScrollNode();
        }

        public Task ShowPanelAsync(CancellationToken token)
        {
            // Posts the show event with the token and hands back the task from that post, so
            // callers can await the transition or cancel it.
            return _panel.PostStateMachineEventAsync(States.Show, token);
        }

        public Task ShowItemsInProgressState(CancellationToken token)
        {
            // Posts only when the message is not already in the default state; otherwise it
            // returns a completed task and re-sends nothing.
            if (!_progressStatusMsg.IsInState(States.Default))
                return _progressStatusMsg.PostStateMachineEventAsync(States.Default, token);
            return Task.CompletedTask;
        }

        public Task ShowItemsCompletedState(CancellationToken token)
        {
            // The item scroll buttons are disabled before the message switches, even when the
            // message is already in the done state.
            ItemsNextBtn_Dis();
            ItemsPrevBtn_Dis();
            if (!_progressStatusMsg.IsInState(States.Done))
                return _progressStatusMsg.PostStateMachineEventAsync(States.Done, token);
            return Task.CompletedTask;
        }

        public Task HidePanelAsync(CancellationToken token)
        {
            return _panel.PostStateMachineEventAsync(States.Hide, token);
        }

        public void BlockPanel()
        {
            // Blocking sends off to the fake button and unblocking returns it to default; no other
            // member touches it.
            FakeButton_Off();
        }

        public void UnblockPanel()
        {
            FakeButton_Default();
        }

        public void PlayAdditionalEffect()
        {
            AdditionalEffectForBtn_On();
        }

        public void PlayAdditionalEffectOnHorizontalScoll()
        {
            AdditionalEffectForHoryzontalBtn_On();
        }

        public Task DimUiComponent(CancellationToken token) 
        {
            // The chapter icon bar dim is sent immediately and not awaited; only the main dim's
            // transition is in the returned task.
            ChapterIconsBarDim_On();
            return _dim.PostStateMachineEventAsync(States.On, token);
        }

        public Task UndimUiComponent(CancellationToken token)
        {
            ChapterIconsBarDim_Off();
            return _dim.PostStateMachineEventAsync(States.Off, token);
        }

        public void HighlightComponent()
        {
            // The main dim is put into its dimmed state and is not reset by UnhighlightComponent.
            // It stays dimmed until another dim event is sent.
            Dim_Dimmed();
            WalkthroughFx_Show();
        }

        public void UnhighlightComponent()
        {
            WalkthroughFx_Default(); 
        }

        public void HighlightNextButton()
        {
            ChaptersNextBtnwalktrhoughFx_Show();
        }

        public void UnhighlightNextButton()
        {
            ChaptersNextBtnwalktrhoughFx_Hide();
        }

        public void HighlightPreviousButton()
        {
            ChaptersPrevBtnwalktrhoughFx_Show();
        }

        public void UnhighlightPreviousButton()
        {
            ChaptersPrevBtnwalktrhoughFx_Hide();
        }

        #region Ui controller events

        /// <summary>
        /// The methods in this region send the event synchronously through StateMachine.SendEvent,
        /// with no token and no task, unlike the async wrappers above.
        /// </summary>
        public void Panel_Default()
        {
            _panel.StateMachine.SendEvent(States.Default);
        }

        public void Panel_Show()
        {
            _panel.StateMachine.SendEvent(States.Show);
        }

        public void Panel_Hide()
        {
            _panel.StateMachine.SendEvent(States.Hide);
        }

        public void ProgressStatusMsg_Default()
        {
            _progressStatusMsg.StateMachine.SendEvent(States.Default);
        }

        public void ProgressStatusMsg_Done()
        {
            _progressStatusMsg.StateMachine.SendEvent(States.Done);
        }

        public void ItemsNextBtn_Up()
        {
            _itemsNextBtn.StateMachine.SendEvent(States.Up);
        }

        public void ItemsNextBtn_Dis()
        {
            _itemsNextBtn.StateMachine.SendEvent(States.Dis);
        }

        public void ItemsPrevBtn_Up()
        {
            _itemsPrevBtn.StateMachine.SendEvent(States.Up);
        }

        public void ItemsPrevBtn_Dis()
        {
            _itemsPrevBtn.StateMachine.SendEvent(States.Dis);
        }

        public void ClosePanelBtn_Up()
        {
            _closePanelBtn.StateMachine.SendEvent(States.Up);
        }

        public void Dim_Default()
        {
            _dim.StateMachine.SendEvent(States.Default);
        }

        public void Dim_On()
        {
            _dim.StateMachine.SendEvent(States.On);
        }

        public void Dim_Off()
        {
            _dim.StateMachine.SendEvent(States.Off);
        }

        public void Dim_Dimmed()
        {
            _dim.StateMachine.SendEvent(States.Dimmed);
        }

        public void ChapterIconsBarDim_Default()
        {
            _chapterIconsBarDim.StateMachine.SendEvent(States.Default);
        }

        public void ChapterIconsBarDim_On()
        {
            _chapterIconsBarDim.StateMachine.SendEvent(States.On);
        }

        public void ChapterIconsBarDim_Off()
        {
            _chapterIconsBarDim.StateMachine.SendEvent(States.Off);
        }

        public void ChapterIconsBarDim_Dimmed()
        {
            _chapterIconsBarDim.StateMachine.SendEvent(States.Dimmed);
        }

        public void WalkthroughFx_Default()
        {
            _walkthroughFx.StateMachine.SendEvent(States.Default);
        }

        public void WalkthroughFx_Show()
        {
            _walkthroughFx.StateMachine.SendEvent(States.Show);
        }

        public void ChaptersNextBtn_Up()
        {
            _chaptersNextBtn.StateMachine.SendEvent(States.Up);
        }

        public void ChaptersNextBtn_Dis()
        {
            _chaptersNextBtn.StateMachine.SendEvent(States.Dis);
        }

        public void ChaptersNextBtnwalktrhoughFx_Hide()
        {
            _chaptersNextBtnwalktrhoughFx.StateMachine.SendEvent(States.Hide);
        }

        public void ChaptersNextBtnwalktrhoughFx_Show()
        {
            _chaptersNextBtnwalktrhoughFx.StateMachine.SendEvent(States.Show);
        }

        public void ChaptersPrevBtn_Up()
        {
            _chaptersPrevBtn.StateMachine.SendEvent(States.Up);
        }

        public void ChaptersPrevBtn_Dis()
        {
            _chaptersPrevBtn.StateMachine.SendEvent(States.Dis);
        }

        public void ChaptersPrevBtnwalktrhoughFx_Hide()
        {
            _chaptersPrevBtnwalktrhoughFx.StateMachine.SendEvent(States.Hide);
        }

        public void ChaptersPrevBtnwalktrhoughFx_Show()
        {
            _chaptersPrevBtnwalktrhoughFx.StateMachine.SendEvent(States.Show);
        }

        public void FakeButton_Default()
        {
            _fakeButton.StateMachine.SendEvent(States.Default);
        }

        public void FakeButton_Off()
        {
            _fakeButton.StateMachine.SendEvent(States.Off);
        }

        public void AdditionalEffectForBtn_Off()
        {
            _additionalEffectForBtn.StateMachine.SendEvent(States.Off);
        }

        public void AdditionalEffectForBtn_On()
        {
            _additionalEffectForBtn.StateMachine.SendEvent(States.On);
        }

        public void AdditionalEffectForHoryzontalBtn_Off()
        {
            _additionalEffectForHoryzontalBtn.StateMachine.SendEvent(States.Off);
        }

        public void AdditionalEffectForHoryzontalBtn_On()
        {
            _additionalEffectForHoryzontalBtn.StateMachine.SendEvent(States.On);
        }

        #endregion
        #region Event handlers

        /// <summary>
        /// Initialize components used by state system of UI controller.
        /// </summary>
        protected override void InitializeComponents()
        {
            // Lookups are nested: panel and itemSize come from the scene root, most widgets from
            // panelShow, the chapter bar parts from chapterIconsBarDim, and walkthroughFx from
            // chapterIconsBarBg. Moving a node to another parent in the scene breaks its lookup
            // here.
            _panel = _sceneObject.FindById<ControlNode>("panel");
            _itemSize = _sceneObject.FindById<ControlNode>("itemSize");
            _panelShow = _panel.FindById<ContainerNode>("panelShow");
            _progressStatusMsg = _panelShow.FindById<ControlNode>("progressStatusMsg");
            _itemsNextBtn = _panelShow.FindById<ButtonNode>("itemsNextBtn");
            _itemsPrevBtn = _panelShow.FindById<ButtonNode>("itemsPrevBtn");
            _closePanelBtn = _panelShow.FindById<ButtonNode>("closePanelBtn");
            _bonusItemsHolder = _panelShow.FindById<LinearLayoutGroupNode>("bonusItemsHolder");
            _contentPlaceHolder = _panelShow.FindById<ControlNode>("contentPlaceHolder");
            _dim = _panelShow.FindById<ControlNode>("dim");
            _chapterIconsBarDim = _panelShow.FindById<ControlNode>("chapterIconsBarDim");
            _fakeButton = _panelShow.FindById<ControlNode>("fakeButton");
            _additionalEffectForBtn = _panelShow.FindById<ControlNode>("additionalEffectForBtn");
            _additionalEffectForHoryzontalBtn = _panelShow.FindById<ControlNode>("additionalEffectForHoryzontalBtn");
            _chapterIconsBarBg = _chapterIconsBarDim.FindById<ContainerNode>("chapterIconsBarBg");
            _chapterAvatarsHolder = _chapterIconsBarDim.FindById<LinearLayoutGroupNode>("chapterAvatarsHolder");
            _chaptersNextBtn = _chapterIconsBarDim.FindById<ButtonNode>("chaptersNextBtn");
            _chaptersPrevBtn = _chapterIconsBarDim.FindById<ButtonNode>("chaptersPrevBtn");
            _chapterIconBarSwipeArea = _chapterIconsBarDim.FindById<WidgetNode>("chapterIconBarSwipeArea");
            _walkthroughFx = _chapterIconsBarBg.FindById<ControlNode>("walkthroughFx");
            _chaptersNextBtnwalktrhoughFx = _chaptersNextBtn.FindById<ControlNode>("walktrhoughFx");
            _chaptersPrevBtnwalktrhoughFx = _chaptersPrevBtn.FindById<ControlNode>("walktrhoughFx");
            // The base call runs only after every field is assigned.
            base.InitializeComponents();
        }

        #endregion
    }
}
