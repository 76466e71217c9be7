/*
 * Controls the album path screen: the path with fourteen chest slots, a pegasus progress
 * animation, up and down arrows, the go buttons and sounds. InitializeComponents resolves every
 * node from nested holders. OnInitialize then forwards button clicks to public delegates and
 * events and gathers the chest slots into CheckpointHolders in path order. Page turns send an
 * event to the path state machine and then wait on the same node for an empty interval as long as
 * that state's enter action, so a caller can await the end of the slide. The remaining methods
 * each send one named event to one state machine.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.Path
{
    [DynamicSceneResource("{FortunesOdyssey}/Path/pathScene.object")]
    public class AlbumPathPageUiControl : LayoutUiControl
    {
        /// <summary>
        /// Event names for the path, pegasus, button and sound state machines; the page transition
        /// ids are also written as literals in the async page methods, so renaming one means
        /// changing both places.
        /// </summary>
        public static class States
        {
            public const String In = "in";
            
            public const String Page1to2 = "page1to2";
            
            public const String Page2to1 = "page2to1";
            
            public const String Page2to3 = "page2to3";
            
            public const String Page3to2 = "page3to2";

            public const String Page1 = "page1";
            
            public const String Page2 = "page2";
            
            public const String Page3 = "page3";
            
            public const String Init = "init";
            
            public const String Fly = "fly";
            
            public const String Finish = "finish";
            
            public const String Up = "up";
            
            public const String GoSteps = "goSteps";
            
            public const String Go = "go";

            public const String SoundPlay = "sound_play";

            public const String SoundStop = "sound_stop";
        }
        
        /// <summary>
        /// UpButtonClicked and DownButtonClicked are plain public fields, so assigning one replaces
        /// any earlier handler, unlike GoClicked and GoStepsClicked, which are events.
        /// </summary>
        public Action UpButtonClicked;
        
        public Action DownButtonClicked;
        
        /// <summary>
        /// Layout holders that the nodes further down are searched within; _pathStates, the chests
        /// and the pegasus nodes all sit under _pathContentHolder.
        /// </summary>
        protected BoundsLayoutElementNode _pathContentHolder;

        protected BoundsLayoutElementNode _btnUpContentHolder;
        
        protected BoundsLayoutElementNode _btnDownContentHolder;
        
        protected BoundsLayoutElementNode _btnGoContentHolder;
        
        protected ControlNode _mainSound;
        
        protected ControlNode _pathStates;

        protected WidgetNode _swipeArea;
        
        protected ButtonNode _upBtn;
        
        protected ButtonNode _downBtn;
        
        protected ControlNode _goBtnTooltip;
        
        protected ControlNode _buttonGoStates;
        
        protected ControlNode _goBtnSound;
        
        protected ContainerNode _chest_01;

        protected ContainerNode _chest_02;

        protected ContainerNode _chest_03;

        protected ContainerNode _chest_04;

        protected ContainerNode _chest_05;

        protected ContainerNode _chest_06;

        protected ContainerNode _chest_07;

        protected ContainerNode _chest_08;

        protected ContainerNode _chest_09;

        protected ContainerNode _chest_10;

        protected ContainerNode _chest_11;

        protected ContainerNode _chest_12;

        protected ContainerNode _chest_13;

        protected ContainerNode _chest_14;
        
        protected ProgressBarNode _pegasusAnimation;
        
        protected ButtonNode _goStepsBtn;

        protected ButtonNode _goBtn;
        
        protected ControlNode _pegasusStates;
        
        protected MultilineBitmapTextNode _goValue;
        
        /// <summary>
        /// Exposes the tooltip node found inside the go button holder as a container node.
        /// </summary>
        public ContainerNode GoTooltip => _goBtnTooltip;

        /// <summary>
        /// Null until OnInitialize runs; index 0 holds chest_01 and index 13 holds chest_14.
        /// </summary>
        public List<ContainerNode> CheckpointHolders { get; private set; }

        public WidgetNode SwipeArea => _swipeArea;
        
        /// <summary>
        /// Passes straight through to the numeric value of the pegasus progress bar, with no
        /// clamping or scaling here.
        /// </summary>
        public Single Progress
        {
            get => _pegasusAnimation.Numeric.Value;
            set => _pegasusAnimation.Numeric.Value = value;
        }

        /// <summary>
        /// Write-only; the number is shown on the go-steps button, found under that button in
        /// InitializeComponents.
        /// </summary>
        public Int32 AvailableSteps { set => _goValue.TextRenderer.Number = value; }
        
        /// <summary>
        /// Raised from the Clicked handlers of goBtn and goStepsBtn that OnInitialize attaches.
        /// </summary>
        public event Action GoClicked;
        
        public event Action GoStepsClicked;

        public AlbumPathPageUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Hides the whole go holder, so the go button, the go-steps button, the tooltip node and
        /// the go sound node under it are hidden together.
        /// </summary>
        public void HideGoButton()
        {
            _btnGoContentHolder.Hidden = true;
        }
        
        /// <summary>
        /// The lambdas read each delegate or event only when the click happens, so handlers added
        /// after initialization still fire and a null handler is skipped.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            _upBtn.Clicked += () => UpButtonClicked?.Invoke();
            _downBtn.Clicked += () => DownButtonClicked?.Invoke();
            _goBtn.Clicked += () => GoClicked?.Invoke();
            _goStepsBtn.Clicked += () => GoStepsClicked?.Invoke();
            
            // The list order is the path order the chests are taken in, from chest_01 to chest_14.
            CheckpointHolders = new List<ContainerNode>() {_chest_01,
                                                           _chest_02,
                                                           _chest_03,
                                                           _chest_04,
                                                           _chest_05,
                                                           _chest_06,
                                                           _chest_07,
                                                           _chest_08,
                                                           _chest_09,
                                                           _chest_10,
                                                           _chest_11,
                                                           _chest_12,
                                                           _chest_13,
                                                           _chest_14};
        }

        /// <summary>
        /// Sends page1to2, looks up that state's enter action and runs an empty action of the same
        /// length on _pathStates; for a 600 ms enter action the returned task completes after 600
        /// ms. The other three page methods follow the same pattern with their own state id.
        /// </summary>
        public Task Page1to2Async()
        {
            PathStates_Page1to2();
            return _pathStates.StartActionAsync(new Monosyne.Actions.Interval.EmptyIntervalAction(_pathStates.StateMachine.FindStateById("page1to2").EnterAction.DurationInMilliseconds));
        }
        
        public Task Page2to3Async()
        {
            PathStates_Page2to3();
            return _pathStates.StartActionAsync(new Monosyne.Actions.Interval.EmptyIntervalAction(_pathStates.StateMachine.FindStateById("page2to3").EnterAction.DurationInMilliseconds));
        }
        
        public Task Page3to2Async()
        {
            PathStates_Page3to2();
            return _pathStates.StartActionAsync(new Monosyne.Actions.Interval.EmptyIntervalAction(_pathStates.StateMachine.FindStateById("page3to2").EnterAction.DurationInMilliseconds));
        }
        
        public Task Page2to1Async()
        {
            PathStates_Page2to1();
            return _pathStates.StartActionAsync(new Monosyne.Actions.Interval.EmptyIntervalAction(_pathStates.StateMachine.FindStateById("page2to1").EnterAction.DurationInMilliseconds));
        }

        /// <summary>
        /// Unlike PegasusStates_Finish, which only sends the event, this posts finish and returns
        /// the task from PostStateMachineEventAsync so the caller can await it.
        /// </summary>
        public Task PegasusStatesFinishAsync()
        {
            return _pegasusStates.PostStateMachineEventAsync(States.Finish);
        }
        
        /// <summary>
        /// The first argument is the down arrow and the second the up arrow; passing true hides
        /// that arrow.
        /// </summary>
        public void UpdateArrowStates(Boolean downBtnHidden, Boolean upBtnHidden)
        {
            _upBtn.Hidden = upBtnHidden;
            _downBtn.Hidden = downBtnHidden;
        }
        
        /// <summary>
        /// Sends the path scene's in event.
        /// </summary>
        public void PathStates_In()
        {
            _pathStates.StateMachine.SendEvent(States.In);
        }

        public void PathStates_Page1to2()
        {
            _pathStates.StateMachine.SendEvent(States.Page1to2);
        }
        
        public void PathStates_Page2to1()
        {
            _pathStates.StateMachine.SendEvent(States.Page2to1);
        }
        
        public void PathStates_Page2to3()
        {
            _pathStates.StateMachine.SendEvent(States.Page2to3);
        }
        
        public void PathStates_Page3to2()
        {
            _pathStates.StateMachine.SendEvent(States.Page3to2);
        }

        /// <summary>
        /// Page1, Page2 and Page3 send the page event on its own, with no transition event and no
        /// wait, unlike the async page methods.
        /// </summary>
        public void PathStates_Page1()
        {
            _pathStates.StateMachine.SendEvent(States.Page1);
        }
        
        public void PathStates_Page2()
        {
            _pathStates.StateMachine.SendEvent(States.Page2);
        }
        
        public void PathStates_Page3()
        {
            _pathStates.StateMachine.SendEvent(States.Page3);
        }

        public void PegasusStates_Init()
        {
            _pegasusStates.StateMachine.SendEvent(States.Init);
        }

        public void PegasusStates_Fly()
        {
            _pegasusStates.StateMachine.SendEvent(States.Fly);
        }
        
        public void PegasusStates_Finish()
        {
            _pegasusStates.StateMachine.SendEvent(States.Finish);
        }
        
        /// <summary>
        /// Sends up to the arrow button's own state machine; DownBtn_Up does the same for the down
        /// arrow.
        /// </summary>
        public void UpBtn_Up()
        {
            _upBtn.StateMachine.SendEvent(States.Up);
        }

        public void DownBtn_Up()
        {
            _downBtn.StateMachine.SendEvent(States.Up);
        }
        
        /// <summary>
        /// ButtonGoStates_GoSteps and ButtonGoStates_Go switch the go holder between its two button
        /// variants.
        /// </summary>
        public void ButtonGoStates_GoSteps()
        {
            _buttonGoStates.StateMachine.SendEvent(States.GoSteps);
        }
        
        public void ButtonGoStates_Go()
        {
            _buttonGoStates.StateMachine.SendEvent(States.Go);
        }

        /// <summary>
        /// Sends up to the go-steps button's own state machine; GoBtn_Up does the same for the go
        /// button.
        /// </summary>
        public void GoStepsBtn_Up()
        {
            _goStepsBtn.StateMachine.SendEvent(States.Up);
        }
        
        public void GoBtn_Up()
        {
            _goBtn.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// The go sound node takes the same init and fly events as the pegasus state machine.
        /// </summary>
        public void GoBtnSound_Init()
        {
            _goBtnSound.StateMachine.SendEvent(States.Init);
        }
        
        public void GoBtnSound_Fly()
        {
            _goBtnSound.StateMachine.SendEvent(States.Fly);
        }

        /// <summary>
        /// Starts or stops the main sound node through its sound_play and sound_stop events.
        /// </summary>
        public void MainSound_SoundPlay()
        {
            _mainSound.StateMachine.SendEvent(States.SoundPlay);
        }
        
        public void MainSound_SoundStop()
        {
            _mainSound.StateMachine.SendEvent(States.SoundStop);
        }
        
        /// <summary>
        /// Lookups run from the outside in: the four holders first, then the nodes inside them,
        /// then the chests and pegasusAnimation under pathStates, pegasusStates under
        /// pegasusAnimation and goValue under goStepsBtn, so moving a line above its parent's
        /// lookup would search a null node.
        /// </summary>
        protected override void InitializeComponents()
        {
            _pathContentHolder = _sceneObject.FindById<BoundsLayoutElementNode>("pathContentHolder");
            _btnUpContentHolder = _sceneObject.FindById<BoundsLayoutElementNode>("btnUpContentHolder");
            _btnDownContentHolder = _sceneObject.FindById<BoundsLayoutElementNode>("btnDownContentHolder");
            _btnGoContentHolder = _sceneObject.FindById<BoundsLayoutElementNode>("btnGoContentHolder");
            _mainSound = _sceneObject.FindById<ControlNode>("mainSound");
            
            _pathStates = _pathContentHolder.FindById<ControlNode>("pathStates");
            _swipeArea = _pathContentHolder.FindById<WidgetNode>("swipeArea");
            _upBtn = _btnUpContentHolder.FindById<ButtonNode>("UpBtn");
            _downBtn = _btnDownContentHolder.FindById<ButtonNode>("DownBtn");
            _goBtnTooltip = _btnGoContentHolder.FindById<ControlNode>("goBtnTooltip");
            _buttonGoStates = _btnGoContentHolder.FindById<ControlNode>("buttonGoStates");
            _goBtnSound = _btnGoContentHolder.FindById<ControlNode>("goBtnSound");
            _chest_01 = _pathStates.FindById<ContainerNode>("chest_01");
            _chest_02 = _pathStates.FindById<ContainerNode>("chest_02");
            _chest_03 = _pathStates.FindById<ContainerNode>("chest_03");
            _chest_04 = _pathStates.FindById<ContainerNode>("chest_04");
            _chest_05 = _pathStates.FindById<ContainerNode>("chest_05");
            _chest_06 = _pathStates.FindById<ContainerNode>("chest_06");
            _chest_07 = _pathStates.FindById<ContainerNode>("chest_07");
            _chest_08 = _pathStates.FindById<ContainerNode>("chest_08");
            _chest_09 = _pathStates.FindById<ContainerNode>("chest_09");
            _chest_10 = _pathStates.FindById<ContainerNode>("chest_10");
            _chest_11 = _pathStates.FindById<ContainerNode>("chest_11");
            _chest_12 = _pathStates.FindById<ContainerNode>("chest_12");
            _chest_13 = _pathStates.FindById<ContainerNode>("chest_13");
            _chest_14 = _pathStates.FindById<ContainerNode>("chest_14");
            _pegasusAnimation = _pathStates.FindById<ProgressBarNode>("pegasusAnimation");
            _goStepsBtn = _buttonGoStates.FindById<ButtonNode>("goStepsBtn");
            _goBtn = _buttonGoStates.FindById<ButtonNode>("goBtn");
            _pegasusStates = _pegasusAnimation.FindById<ControlNode>("pegasusStates");
            _goValue = _goStepsBtn.FindById<MultilineBitmapTextNode>("goValue");
            
            base.InitializeComponents();
        }
    }
}
