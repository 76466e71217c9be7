/*
 * Drives the wheel scene from sceneWheel4.object by sending string events to the state machine of
 * its WheelContent node; its six sectors are super, major, x25, super_1, grand and minor.
 * InitializeComponents resolves Root, WheelContent and Wheel by nested id lookup, then each sector
 * under Wheel, and calls the base method afterwards. The JackpotWheel base is given WheelContent
 * and the init, wheel_start and wheel_stop names through overrides. InitializeWheelSectors
 * registers each sector with its lose and win method through InitializeSector. Only super appears
 * twice here; each other kind has a single sector.
 */
using Slots.Common.Scene.Resources;
using Monosyne.Scene.V3;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UserInterface.Jackpot
{
    [SceneResource("Jackpot/JackpotMinigame/sceneWheel4.object")]
    public class JackpotWheelSuperUiControl : JackpotWheel
    {
        #region Constants ------------------------------------------------------

        /// <summary>
        /// Each value is sent verbatim by one WheelContent_ method; super_1 gives the second super
        /// sector its own win and lose pair.
        /// </summary>
        public static class States
        {
            public const string Init = "init";
            public const string MinorWin = "minor_win";
            public const string MinorLose = "minor_lose";
            public const string MajorWin = "major_win";
            public const string MajorLose = "major_lose";
            public const string GrandWin = "grand_win";
            public const string GrandLose = "grand_lose";
            public const string X25Win = "x25_win";
            public const string X25Lose = "x25_lose";
            public const string Super1Win = "super_1_win";
            public const string Super1Lose = "super_1_lose";
            public const string SuperWin = "super_win";
            public const string SuperLose = "super_lose";
            public const string Start = "start";
            public const string WheelStart = "wheel_start";
            public const string WheelStop = "wheel_stop";
        }

        #endregion

        #region Nodes ----------------------------------------------------------

        /// <summary>
        /// Found by id "Root" and only used to reach WheelContent.
        /// </summary>
        protected ControlNode _root;
        protected ControlNode _wheelContent;
        /// <summary>
        /// Parent of the six sector containers; each sector maps to one win and one lose event
        /// below.
        /// </summary>
        protected ContainerNode _wheel;
        protected ContainerNode _super;
        protected ContainerNode _major;
        protected ContainerNode _x25;
        protected ContainerNode _super_1;
        protected ContainerNode _grand;
        protected ContainerNode _minor;
        
        /// <summary>
        /// The base receives the node whose state machine every event in this class is sent to.
        /// </summary>
        protected override ControlNode WheelContentSceneObject => _wheelContent;

        
        /// <summary>
        /// The same constants are also sent directly by WheelContent_WheelStart,
        /// WheelContent_WheelStop and WheelContent_Init.
        /// </summary>
        protected override string WheelStartStateName => States.WheelStart;
        protected override string WheelEndStateName => States.WheelStop;
        protected override string WheelInitStateName => States.Init;

        #endregion

        #region Constructors ---------------------------------------------------

        public JackpotWheelSuperUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        #endregion

        /// <summary>
        /// The lose delegate precedes the win delegate in every call. For example, the super_1
        /// sector gets WheelContent_Super1Lose and WheelContent_Super1Win, which send super_1_lose
        /// and super_1_win.
        /// </summary>
        protected override void InitializeWheelSectors(string jackpotName)
        {
            InitializeSector(jackpotName, _super, WheelContent_SuperLose, WheelContent_SuperWin);
            InitializeSector(jackpotName, _major, WheelContent_MajorLose, WheelContent_MajorWin);
            InitializeSector(jackpotName, _x25, WheelContent_X25Lose, WheelContent_X25Win);
            InitializeSector(jackpotName, _super_1, WheelContent_Super1Lose, WheelContent_Super1Win);
            InitializeSector(jackpotName, _grand, WheelContent_GrandLose, WheelContent_GrandWin);
            InitializeSector(jackpotName, _minor, WheelContent_MinorLose, WheelContent_MinorWin);
        }
        
        /// <summary>
        /// Sends init, matching WheelInitStateName.
        /// </summary>
        public void WheelContent_Init()
        {
            _wheelContent.StateMachine.SendEvent(States.Init);
        }

        public void WheelContent_MinorWin()
        {
            _wheelContent.StateMachine.SendEvent(States.MinorWin);
        }

        public void WheelContent_MinorLose()
        {
            _wheelContent.StateMachine.SendEvent(States.MinorLose);
        }

        public void WheelContent_MajorWin()
        {
            _wheelContent.StateMachine.SendEvent(States.MajorWin);
        }

        public void WheelContent_MajorLose()
        {
            _wheelContent.StateMachine.SendEvent(States.MajorLose);
        }

        public void WheelContent_GrandWin()
        {
            _wheelContent.StateMachine.SendEvent(States.GrandWin);
        }

        public void WheelContent_GrandLose()
        {
            _wheelContent.StateMachine.SendEvent(States.GrandLose);
        }

        public void WheelContent_X25Win()
        {
            _wheelContent.StateMachine.SendEvent(States.X25Win);
        }

        public void WheelContent_X25Lose()
        {
            _wheelContent.StateMachine.SendEvent(States.X25Lose);
        }

        /// <summary>
        /// Events for the second super sector, kept separate from super_win and super_lose.
        /// </summary>
        public void WheelContent_Super1Win()
        {
            _wheelContent.StateMachine.SendEvent(States.Super1Win);
        }

        public void WheelContent_Super1Lose()
        {
            _wheelContent.StateMachine.SendEvent(States.Super1Lose);
        }

        public void WheelContent_SuperWin()
        {
            _wheelContent.StateMachine.SendEvent(States.SuperWin);
        }

        public void WheelContent_SuperLose()
        {
            _wheelContent.StateMachine.SendEvent(States.SuperLose);
        }

        /// <summary>
        /// start is not the wheel_start name handed to the base; it is a separate event.
        /// </summary>
        public void WheelContent_Start()
        {
            _wheelContent.StateMachine.SendEvent(States.Start);
        }

        public void WheelContent_WheelStart()
        {
            _wheelContent.StateMachine.SendEvent(States.WheelStart);
        }

        public void WheelContent_WheelStop()
        {
            _wheelContent.StateMachine.SendEvent(States.WheelStop);
        }
        
        #region Protected methods ----------------------------------------------

        /// <summary>
        /// Each id is searched under the node found before it: the sectors under Wheel, Wheel under
        /// WheelContent, and WheelContent under Root.
        /// </summary>
        protected override void InitializeComponents()
        {
            _root = _sceneObject.FindById<ControlNode>("Root");
            _wheelContent = _root.FindById<ControlNode>("WheelContent");
            _wheel = _wheelContent.FindById<ContainerNode>("Wheel");
            _super = _wheel.FindById<ContainerNode>("super");
            _major = _wheel.FindById<ContainerNode>("major");
            _x25 = _wheel.FindById<ContainerNode>("x25");
            _super_1 = _wheel.FindById<ContainerNode>("super_1");
            _grand = _wheel.FindById<ContainerNode>("grand");
            _minor = _wheel.FindById<ContainerNode>("minor");

            // Called only after every field is assigned, so WheelContentSceneObject returns the
            // found node while the base method runs.
            base.InitializeComponents();
        }

        #endregion
    }
}
