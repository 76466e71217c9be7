/*
 * Drives the wheel scene from sceneWheel1.object through string events sent to the WheelContent
 * node's state machine; its sectors are x12, x25 and minor, each present twice.
 * InitializeComponents resolves Root, WheelContent and Wheel in turn, then the six sectors under
 * Wheel, and calls the base method last. The JackpotWheel base receives WheelContent plus the
 * init, wheel_start and wheel_stop names via overrides. InitializeWheelSectors hands each sector
 * to InitializeSector with its matching lose and win methods. Unlike the other wheels in this
 * folder, it has no major, grand or super sector.
 */
using Slots.Common.Scene.Resources;
using Monosyne.Scene.V3;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UserInterface.Jackpot
{
    [SceneResource("Jackpot/JackpotMinigame/sceneWheel1.object")]
    public class JackpotWheelMinorUiControl : JackpotWheel
    {  
        #region Constants ------------------------------------------------------

        /// <summary>
        /// Listed in a different order from the sectors in InitializeWheelSectors; each constant is
        /// read only by name, so this order has no effect on behaviour.
        /// </summary>
        public static class States
        {
            public const string Init = "init";
            public const string MinorWin = "minor_win";
            public const string MinorLose = "minor_lose";
            public const string X251Win = "x25_1_win";
            public const string X251Lose = "x25_1_lose";
            public const string X25Win = "x25_win";
            public const string X25Lose = "x25_lose";
            public const string Minor1Win = "minor_1_win";
            public const string Minor1Lose = "minor_1_lose";
            public const string X121Win = "x12_1_win";
            public const string X121Lose = "x12_1_lose";
            public const string X12Win = "x12_win";
            public const string X12Lose = "x12_lose";
            public const string Start = "start";
            public const string WheelStart = "wheel_start";
            public const string WheelStop = "wheel_stop";
        }

        #endregion

        #region Nodes ----------------------------------------------------------

        /// <summary>
        /// Found by id "Root" and only used as the parent for the WheelContent lookup.
        /// </summary>
        protected ControlNode _root;
        protected ControlNode _wheelContent;
        /// <summary>
        /// Parent of the x12, x25_1, minor_1, x12_1, x25 and minor containers.
        /// </summary>
        protected ContainerNode _wheel;
        protected ContainerNode _x12;
        protected ContainerNode _x25_1;
        protected ContainerNode _minor_1;
        protected ContainerNode _x12_1;
        protected ContainerNode _x25;
        protected ContainerNode _minor;
        
        /// <summary>
        /// The base gets the same node whose state machine all the WheelContent_ methods target.
        /// </summary>
        protected override ControlNode WheelContentSceneObject => _wheelContent;
        
        /// <summary>
        /// The same three constants are also sent directly by WheelContent_WheelStart,
        /// WheelContent_WheelStop and WheelContent_Init.
        /// </summary>
        protected override string WheelStartStateName => States.WheelStart;
        protected override string WheelEndStateName => States.WheelStop;
        protected override string WheelInitStateName => States.Init;

        #endregion

        #region Constructors ---------------------------------------------------

        public JackpotWheelMinorUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        #endregion
        
        /// <summary>
        /// Each call names one sector and its two handlers, lose before win. For example, x12_1 is
        /// paired with WheelContent_X121Lose and WheelContent_X121Win, which send x12_1_lose and
        /// x12_1_win.
        /// </summary>
        protected override void InitializeWheelSectors(string jackpotName)
        {
            InitializeSector(jackpotName, _x12, WheelContent_X12Lose, WheelContent_X12Win);
            InitializeSector(jackpotName, _x25_1, WheelContent_X251Lose, WheelContent_X251Win);
            InitializeSector(jackpotName, _minor_1, WheelContent_Minor1Lose, WheelContent_Minor1Win);
            InitializeSector(jackpotName, _x12_1, WheelContent_X121Lose, WheelContent_X121Win);
            InitializeSector(jackpotName, _x25, WheelContent_X25Lose, WheelContent_X25Win);
            InitializeSector(jackpotName, _minor, WheelContent_MinorLose, WheelContent_MinorWin);
        }
        
        /// <summary>
        /// Sends init, the same name WheelInitStateName returns.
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

        public void WheelContent_X251Win()
        {
            _wheelContent.StateMachine.SendEvent(States.X251Win);
        }

        public void WheelContent_X251Lose()
        {
            _wheelContent.StateMachine.SendEvent(States.X251Lose);
        }

        public void WheelContent_X25Win()
        {
            _wheelContent.StateMachine.SendEvent(States.X25Win);
        }

        public void WheelContent_X25Lose()
        {
            _wheelContent.StateMachine.SendEvent(States.X25Lose);
        }

        public void WheelContent_Minor1Win()
        {
            _wheelContent.StateMachine.SendEvent(States.Minor1Win);
        }

        public void WheelContent_Minor1Lose()
        {
            _wheelContent.StateMachine.SendEvent(States.Minor1Lose);
        }

        /// <summary>
        /// x12_1 events belong to the second x12 sector, kept apart from the x12 events below.
        /// </summary>
        public void WheelContent_X121Win()
        {
            _wheelContent.StateMachine.SendEvent(States.X121Win);
        }

        public void WheelContent_X121Lose()
        {
            _wheelContent.StateMachine.SendEvent(States.X121Lose);
        }

        public void WheelContent_X12Win()
        {
            _wheelContent.StateMachine.SendEvent(States.X12Win);
        }

        public void WheelContent_X12Lose()
        {
            _wheelContent.StateMachine.SendEvent(States.X12Lose);
        }

        /// <summary>
        /// start is distinct from wheel_start, the name the base receives through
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
        /// Nested lookup: every sector id is searched under Wheel, Wheel under WheelContent, and
        /// WheelContent under Root, so each line depends on the one before.
        /// </summary>
        protected override void InitializeComponents()
        {
            _root = _sceneObject.FindById<ControlNode>("Root");
            _wheelContent = _root.FindById<ControlNode>("WheelContent");
            _wheel = _wheelContent.FindById<ContainerNode>("Wheel");
            _x12 = _wheel.FindById<ContainerNode>("x12");
            _x25_1 = _wheel.FindById<ContainerNode>("x25_1");
            _minor_1 = _wheel.FindById<ContainerNode>("minor_1");
            _x12_1 = _wheel.FindById<ContainerNode>("x12_1");
            _x25 = _wheel.FindById<ContainerNode>("x25");
            _minor = _wheel.FindById<ContainerNode>("minor");

            // Runs once all seven nodes are assigned, so WheelContentSceneObject is already set
            // during the base method.
            base.InitializeComponents();
        }

        #endregion
    }
}
