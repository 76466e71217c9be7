/*
 * Runs a popup walkthrough whose steps are set by named events sent to scene state machines.
 * InitializeComponents looks up the walk-state node and three sound nodes by id in the scene
 * object, then finds the four buttons under the walk-state node. OnInitialize subscribes three of
 * those buttons so that show-me-how, awesome and got-it advance the walk to steps 2, 3 and 4.
 * Every public method sends one fixed event string to one node's state machine, so the scene's
 * machines must define those event names. The subscriptions in OnInitialize dereference the button
 * fields, so those fields must already be assigned by InitializeComponents.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Crafting
{
    /// <summary>
    /// Binds the page to this scene object; every id looked up in InitializeComponents must exist
    /// in it.
    /// </summary>
    [SceneResource( "Crafting/MilestoneWalkThrough/walkthrough.object", SceneAspect.Native )]
    public class CraftingMilestoneWalkthroughPage : PopupV3Layout<Unit>
    {
        /// <summary>
        /// Node whose state machine holds the current walkthrough step; the buttons are also
        /// searched for beneath it.
        /// </summary>
        protected ControlNode   _walkStates;
        
        /// <summary>
        /// Sound nodes driven only through the BgSound on and off methods below; no button is wired
        /// to them here.
        /// </summary>
        protected ControlNode   _bgSound1;
        protected ControlNode   _bgSound2;
        protected ControlNode   _bgSound3;

        /// <summary>
        /// The got-it, show-me-how and awesome buttons advance the walk; the close button only has
        /// its Up and Dis methods here.
        /// </summary>
        protected ButtonNode    _gotItBtn;
        protected ButtonNode    _showMeHow;
        protected ButtonNode    _awesomeBtn;
        protected ButtonNode    _closeBtn;

        /// <summary>
        /// Event names sent to the scene state machines: Walk1 to Walk4 go to the walk-state node,
        /// Up and Dis to buttons, and On and Off to sound nodes. Each string must match an event
        /// defined in the scene.
        /// </summary>
        public static class States
        {
            public const string Walk1 = "walk1";
            public const string Walk2 = "walk2";
            public const string Walk3 = "walk3";
            public const string Walk4 = "walk4";

            public const string Up = "up";
            public const string Dis = "dis";

            public const string On = "on";
            public const string Off = "off";
        }

        public CraftingMilestoneWalkthroughPage( ContainerNode node ) : base( node )
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Show-me-how leads to step 2, awesome to step 3 and got-it to step 4; step 1 is
            // reached only by calling WalkStates_Walk1.
            _showMeHow.Clicked += WalkStates_Walk2;
            _awesomeBtn.Clicked += WalkStates_Walk3;
            _gotItBtn.Clicked += WalkStates_Walk4;
        }

        // ReSharper disable InconsistentNaming
        #region Methods

        #region Walk States
        
        public void WalkStates_Walk1()
        {
            // The event is handed synchronously to the walk-state machine; what the step shows is
            // defined in the scene, not in code.
            _walkStates.StateMachine.SendEvent( States.Walk1 );
        }

        public void WalkStates_Walk2()
        {
            _walkStates.StateMachine.SendEvent( States.Walk2 );
        }

        public void WalkStates_Walk3()
        {
            _walkStates.StateMachine.SendEvent( States.Walk3 );
        }

        public void WalkStates_Walk4()
        {
            _walkStates.StateMachine.SendEvent( States.Walk4 );
        }

        #endregion

        #region GotItBtn

        /// <summary>
        /// Up and Dis go to the button's own state machine, separate from the walk step, so a
        /// button's look can change without changing the step.
        /// </summary>
        public void GotItBtn_Up()
        {
            _gotItBtn.StateMachine.SendEvent( States.Up );
        }

        public void GotItBtn_Dis()
        {
            _gotItBtn.StateMachine.SendEvent( States.Dis );
        }
        #endregion

        #region ShowMeHow

        public void ShowMeHow_Up()
        {
            _showMeHow.StateMachine.SendEvent( States.Up );
        }

        public void ShowMeHow_Dis()
        {
            _showMeHow.StateMachine.SendEvent( States.Dis );
        }
        #endregion

        #region AwesomeBtn

        public void AwesomeBtn_Up()
        {
            _awesomeBtn.StateMachine.SendEvent( States.Up );
        }

        public void AwesomeBtn_Dis()
        {
            _awesomeBtn.StateMachine.SendEvent( States.Dis );
        }
        #endregion

        #region CloseBtn
        
        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent( States.Up );
        }

        public void CloseBtn_Dis()
        {
            _closeBtn.StateMachine.SendEvent( States.Dis );
        }
        #endregion

        #region BgSound1

        /// <summary>
        /// On and Off go to each sound node's own state machine, independent of the walk step and
        /// of the other two sound nodes.
        /// </summary>
        public void BgSound1_On()
        {
            _bgSound1.StateMachine.SendEvent( States.On );
        }

        public void BgSound1_Off()
        {
            _bgSound1.StateMachine.SendEvent( States.Off );
        }

        #endregion
        
        #region BgSound2

        public void BgSound2_Off()
        {
            _bgSound2.StateMachine.SendEvent( States.Off );
        }

        public void BgSound2_On()
        {
            _bgSound2.StateMachine.SendEvent( States.On );
        }
        #endregion

        #region BgSound3

        public void BgSound3_Off()
        {
            _bgSound3.StateMachine.SendEvent( States.Off );
        }

        public void BgSound3_On()
        {
            _bgSound3.StateMachine.SendEvent( States.On );
        }
        #endregion

        #endregion
        // ReSharper restore InconsistentNaming

        protected override void InitializeComponents()
        {
            // The walk-state and sound nodes are searched from the scene root.
            _walkStates = _sceneObject.FindById<ControlNode>( "walkStates" );
            
            _bgSound1 = _sceneObject.FindById<ControlNode>( "bgSound1" );
            _bgSound2 = _sceneObject.FindById<ControlNode>( "bgSound2" );
            _bgSound3 = _sceneObject.FindById<ControlNode>( "bgSound3" );

            // The buttons are searched from _walkStates, so they must be its descendants in the
            // scene; the close button's id starts with a capital letter, unlike the others, and
            // must match the scene exactly.
            _gotItBtn = _walkStates.FindById<ButtonNode>( "gotItBtn" );
            _showMeHow = _walkStates.FindById<ButtonNode>( "showMeHow" );
            _awesomeBtn = _walkStates.FindById<ButtonNode>( "awesomeBtn" );
            _closeBtn = _walkStates.FindById<ButtonNode>( "CloseBtn" );

            // The base call comes after all fields are assigned.
            base.InitializeComponents();
        }
    }
}
