/*
 * Drives the wheel scene from sceneWheel2.object by sending string events to the state machine of
 * its WheelContent node; the scene has two major, two x25 and two minor sectors.
 * InitializeComponents walks Root, WheelContent and Wheel by id, resolves the six sectors under
 * Wheel, and then calls the base method. Through overrides the JackpotWheel base gets WheelContent
 * and the init, wheel_start and wheel_stop event names. InitializeWheelSectors registers every
 * sector with its lose and win method via InitializeSector.
 */
using Slots.Common.Scene.Resources;
using Monosyne.Scene.V3;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UserInterface.Jackpot
{
    [SceneResource("Jackpot/JackpotMinigame/sceneWheel2.object")]
    public class JackpotWheelMajorUiControl : JackpotWheel
    {
        #region Constants ------------------------------------------------------

        /// <summary>
        /// Constants sent verbatim by the WheelContent_ methods; x25_1 and major_1 give the second
        /// sector of each kind its own win and lose events.
        /// </summary>
        public static class States
        {
            public const string Init = "init";
            public const string Minor1Win = "minor_1_win";
            public const string Minor1Lose = "minor_1_lose";
            public const string X25Win = "x25_win";
            public const string X25Lose = "x25_lose";
            public const string X251Win = "x25_1_win";
            public const string X251Lose = "x25_1_lose";
            public const string MinorWin = "minor_win";
            public const string MinorLose = "minor_lose";
            public const string Major1Win = "major_1_win";
            public const string Major1Lose = "major_1_lose";
            public const string MajorWin = "major_win";
            public const string MajorLose = "major_lose";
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
        /// Container of the six sector nodes; each sector has its own id and its own event pair.
        /// </summary>
        protected ContainerNode _wheel;
        protected ContainerNode _major;
        protected ContainerNode _x25;
        protected ContainerNode _minor;
        protected ContainerNode _major_1;
        protected ContainerNode _x25_1;
        protected ContainerNode _minor_1;
        
        /// <summary>
        /// Every event in this class goes to this node's state machine, and the base is given the
        /// same node here.
        /// </summary>
        protected override ControlNode WheelContentSceneObject => _wheelContent;
        
        /// <summary>
        /// Returns the same constants that WheelContent_WheelStart, WheelContent_WheelStop and
        /// WheelContent_Init send.
        /// </summary>
        protected override string WheelStartStateName => States.WheelStart;
        protected override string WheelEndStateName => States.WheelStop;
        protected override string WheelInitStateName => States.Init;

        #endregion

        #region Constructors ---------------------------------------------------

        public JackpotWheelMajorUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        #endregion

        /// <summary>
        /// Argument order is jackpot name, sector, lose delegate, win delegate. The six calls
        /// follow the same order as the lookups in InitializeComponents, starting with major and
        /// ending with minor_1; for example, x25_1 gets WheelContent_X251Lose and
        /// WheelContent_X251Win.
        /// </summary>
        protected override void InitializeWheelSectors(string jackpotName)
        {
            InitializeSector(jackpotName, _major, WheelContent_MajorLose, WheelContent_MajorWin);
            InitializeSector(jackpotName, _x25, WheelContent_X25Lose, WheelContent_X25Win);
            InitializeSector(jackpotName, _minor, WheelContent_MinorLose, WheelContent_MinorWin);
            InitializeSector(jackpotName, _major_1, WheelContent_Major1Lose, WheelContent_Major1Win);
            InitializeSector(jackpotName, _x25_1, WheelContent_X251Lose, WheelContent_X251Win);
            InitializeSector(jackpotName, _minor_1, WheelContent_Minor1Lose, WheelContent_Minor1Win);
        }
        
        /// <summary>
        /// Sends init, the name also returned by WheelInitStateName.
        /// </summary>
        public void WheelContent_Init()
        {
            _wheelContent.StateMachine.SendEvent(States.Init);
        }
        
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

        /// <summary>
        /// Targets the x25_1 sector, which is separate from the x25 sector handled just above.
        /// </summary>
        public void WheelContent_X251Win()
        {
            _wheelContent.StateMachine.SendEvent(States.X251Win);
        }

        public void WheelContent_X251Lose()
        {
            _wheelContent.StateMachine.SendEvent(States.X251Lose);
        }

        public void WheelContent_MinorWin()
        {
            _wheelContent.StateMachine.SendEvent(States.MinorWin);
        }

        public void WheelContent_MinorLose()
        {
            _wheelContent.StateMachine.SendEvent(States.MinorLose);
        }

        public void WheelContent_Major1Win()
        {
            _wheelContent.StateMachine.SendEvent(States.Major1Win);
        }

        public void WheelContent_Major1Lose()
        {
            _wheelContent.StateMachine.SendEvent(States.Major1Lose);
        }

        public void WheelContent_MajorWin()
        {
            _wheelContent.StateMachine.SendEvent(States.MajorWin);
        }

        public void WheelContent_MajorLose()
        {
            _wheelContent.StateMachine.SendEvent(States.MajorLose);
        }

        /// <summary>
        /// start is its own event and is not the wheel_start name given to the base.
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
        /// Each lookup searches under the node found in the line before, with ids taken as they
        /// appear in sceneWheel2.object: sectors under Wheel, Wheel under WheelContent, and
        /// WheelContent under Root.
        /// </summary>
        protected override void InitializeComponents()
        {
            _root = _sceneObject.FindById<ControlNode>("Root");
            _wheelContent = _root.FindById<ControlNode>("WheelContent");
            _wheel = _wheelContent.FindById<ContainerNode>("Wheel");
            _major = _wheel.FindById<ContainerNode>("major");
            _x25 = _wheel.FindById<ContainerNode>("x25");
            _minor = _wheel.FindById<ContainerNode>("minor");
            _major_1 = _wheel.FindById<ContainerNode>("major_1");
            _x25_1 = _wheel.FindById<ContainerNode>("x25_1");
            _minor_1 = _wheel.FindById<ContainerNode>("minor_1");

            // Called only after every field is set, so the node returned by
            // WheelContentSceneObject is already assigned.
            base.InitializeComponents();
        }

        #endregion
    }
}
