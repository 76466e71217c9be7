/*
 * Drives the wheel scene loaded from sceneWheel3.object by sending string events to the state
 * machine of its WheelContent node. InitializeComponents resolves Root, then WheelContent, then
 * Wheel, then six sector containers under Wheel, and only then calls the base method. The
 * JackpotWheel base receives the WheelContent node and the init, wheel_start and wheel_stop names
 * through overrides. InitializeWheelSectors hands each sector to InitializeSector together with
 * its lose and win methods. The sectors here are grand, x25, minor, grand_1, major and minor_1.
 */
using Slots.Common.Scene.Resources;
using Monosyne.Scene.V3;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UserInterface.Jackpot
{
    [SceneResource("Jackpot/JackpotMinigame/sceneWheel3.object")]
    public class JackpotWheelGrandUiControl : JackpotWheel
    {
        #region Constants ------------------------------------------------------

        /// <summary>
        /// Each value is sent verbatim to the WheelContent state machine by the method of the same
        /// name; every sector has a win and a lose event, alongside init, start, wheel_start and
        /// wheel_stop.
        /// </summary>
        public static class States
        {
            public const string Init = "init";
            public const string Minor1Win = "minor_1_win";
            public const string Minor1Lose = "minor_1_lose";
            public const string X25Win = "x25_win";
            public const string X25Lose = "x25_lose";
            public const string MajorWin = "major_win";
            public const string MajorLose = "major_lose";
            public const string MinorWin = "minor_win";
            public const string MinorLose = "minor_lose";
            public const string Grand1Win = "grand_1_win";
            public const string Grand1Lose = "grand_1_lose";
            public const string GrandWin = "grand_win";
            public const string GrandLose = "grand_lose";
            public const string Start = "start";
            public const string WheelStart = "wheel_start";
            public const string WheelStop = "wheel_stop";
        }

        #endregion

        #region Nodes ----------------------------------------------------------

        /// <summary>
        /// Found by id "Root"; it is only used as the starting point for finding WheelContent.
        /// </summary>
        protected ControlNode _root;
        protected ControlNode _wheelContent;
        /// <summary>
        /// Parent of the six sector containers below; grand and grand_1, and minor and minor_1, are
        /// separate sectors with separate events.
        /// </summary>
        protected ContainerNode _wheel;
        protected ContainerNode _grand;
        protected ContainerNode _x25;
        protected ContainerNode _minor;
        protected ContainerNode _grand_1;
        protected ContainerNode _major;
        protected ContainerNode _minor_1;
        
        /// <summary>
        /// Hands JackpotWheel the node whose state machine receives every event sent in this class.
        /// </summary>
        protected override ControlNode WheelContentSceneObject => _wheelContent;
        
        /// <summary>
        /// These three overrides return the same constants that WheelContent_WheelStart,
        /// WheelContent_WheelStop and WheelContent_Init send.
        /// </summary>
        protected override string WheelStartStateName => States.WheelStart;
        protected override string WheelEndStateName => States.WheelStop;
        protected override string WheelInitStateName => States.Init;

        #endregion

        #region Constructors ---------------------------------------------------

        public JackpotWheelGrandUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        #endregion

        /// <summary>
        /// Passes each sector with its lose method first and its win method second, both as
        /// delegates, along with the jackpot name; for example, the grand sector gets
        /// WheelContent_GrandLose and WheelContent_GrandWin, which send grand_lose and grand_win.
        /// </summary>
        protected override void InitializeWheelSectors(string jackpotName)
        {
            InitializeSector(jackpotName, _grand, WheelContent_GrandLose, WheelContent_GrandWin);
            InitializeSector(jackpotName, _x25, WheelContent_X25Lose, WheelContent_X25Win);
            InitializeSector(jackpotName, _minor, WheelContent_MinorLose, WheelContent_MinorWin);
            InitializeSector(jackpotName, _grand_1, WheelContent_Grand1Lose, WheelContent_Grand1Win);
            InitializeSector(jackpotName, _major, WheelContent_MajorLose, WheelContent_MajorWin);
            InitializeSector(jackpotName, _minor_1, WheelContent_Minor1Lose, WheelContent_Minor1Win);
        }
        
        public void WheelContent_Init()
        {
            _wheelContent.StateMachine.SendEvent(States.Init);
        }
        
        /// <summary>
        /// Each method below sends exactly one event and does nothing else; the _1 variants address
        /// the second sector of the same kind.
        /// </summary>
        public void WheelContent_Minor1Win()
        {
            _wheelContent.StateMachine.SendEvent(States.Minor1Win);
        }

        public void WheelContent_Minor1Lose()
        {
            _wheelContent.StateMachine.SendEvent(States.Minor1Lose);
        }

        public void WheelContent_X25Win()
        {
            _wheelContent.StateMachine.SendEvent(States.X25Win);
        }

        public void WheelContent_X25Lose()
        {
            _wheelContent.StateMachine.SendEvent(States.X25Lose);
        }

        public void WheelContent_MajorWin()
        {
            _wheelContent.StateMachine.SendEvent(States.MajorWin);
        }

        public void WheelContent_MajorLose()
        {
            _wheelContent.StateMachine.SendEvent(States.MajorLose);
        }

        public void WheelContent_MinorWin()
        {
            _wheelContent.StateMachine.SendEvent(States.MinorWin);
        }

        public void WheelContent_MinorLose()
        {
            _wheelContent.StateMachine.SendEvent(States.MinorLose);
        }

        public void WheelContent_Grand1Win()
        {
            _wheelContent.StateMachine.SendEvent(States.Grand1Win);
        }

        public void WheelContent_Grand1Lose()
        {
            _wheelContent.StateMachine.SendEvent(States.Grand1Lose);
        }

        public void WheelContent_GrandWin()
        {
            _wheelContent.StateMachine.SendEvent(States.GrandWin);
        }

        public void WheelContent_GrandLose()
        {
            _wheelContent.StateMachine.SendEvent(States.GrandLose);
        }

        /// <summary>
        /// start is a separate event from wheel_start, which the base also receives through
        /// WheelStartStateName.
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
        /// Lookups are nested, so each id is searched under the node found just before it: the
        /// sectors under Wheel, Wheel under WheelContent, and WheelContent under Root.
        /// </summary>
        protected override void InitializeComponents()
        {
            _root = _sceneObject.FindById<ControlNode>("Root");
            _wheelContent = _root.FindById<ControlNode>("WheelContent");
            _wheel = _wheelContent.FindById<ContainerNode>("Wheel");
            _grand = _wheel.FindById<ContainerNode>("grand");
            _x25 = _wheel.FindById<ContainerNode>("x25");
            _minor = _wheel.FindById<ContainerNode>("minor");
            _grand_1 = _wheel.FindById<ContainerNode>("grand_1");
            _major = _wheel.FindById<ContainerNode>("major");
            _minor_1 = _wheel.FindById<ContainerNode>("minor_1");

            // Runs after all fields are assigned, so WheelContentSceneObject already returns the
            // found node when the base method executes.
            base.InitializeComponents();
        }

        #endregion
    }
}
