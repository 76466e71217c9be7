/*
 * Binds the pachinko mini-game popup to its scene resource and gives game logic typed access to
 * the nodes inside it. InitializeComponents resolves each node by id, walking down from top-level
 * nodes to their children, and collects several ids as whole groups of obstacle nodes. Properties
 * expose these nodes, some under different names. The action methods drive node state machines by
 * sending or posting event strings, which the States class also lists as constants. TubeItem
 * records a node's position and bounding size as a rectangle.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZALVETIA.Common.Stages.Pachinko;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UserInterface.Pachinko
{
    /// <summary>
    /// Fixed rectangle built from a node's transform position and the size of its bounding
    /// rectangle.
    /// </summary>
    public class TubeItem
    {
        public RectangleF Rectangle { get; }

        public TubeItem(AbstractNode tube)
        {
            // Values are read once here, so later moves or resizes of the node do not change
            // Rectangle; the bounding width and height are converted to float.
            Rectangle = new RectangleF(tube.TransformModel.PositionX, tube.TransformModel.PositionY, (float)tube.BoundingRect.Width, (float)tube.BoundingRect.Height);
        }
    }

    /// <summary>
    /// View for the Pachinko mini-game screen
    /// </summary>
    [SceneResource("Pachinko/MiniGame/gameScene.object", SceneAspect.Content)]
    public class PachinkoMiniGameScreen : PopupV3Layout<PachinkoScreenCloseResult>
    {
        #region ChildNodes

        /// <summary>
        /// Node fields are assigned in InitializeComponents and hold null until it runs.
        /// </summary>
        protected ControlNode _pachinkoMachine;
        protected ButtonNode _finishButton;
        protected ControlNode _animationControl;
        protected ContainerNode _tutorialHolder;
        protected ControlNode _backgroundMusic;
        protected SpriteNode _bg;
        protected RenderStatesNode _machine;
        protected ControlNode _sounds;
        protected ContainerNode _jackpotValueSkin;
        protected ControlNode _sides;
        protected ButtonNode _infoButton;
        protected ControlNode _dropBallSkin;
        protected ButtonNode _startButton;
        protected ContainerNode _playground;
        protected ControlNode _eliteStamp;
        protected ContainerNode _summaryScreenHolder;
        protected MultilineBitmapTextNode _textBlock;
        protected ContainerNode _textContainer;
        protected ControlNode _tubesDimmingSound;
        protected ControlNode _countingSound;
        protected ControlNode _walkthrough;
        protected ContainerNode _reDropHolder;
        protected BitmapTextNode _jackpotValue;
        protected ControlNode _dropBall;
        protected ContainerNode _border;
        protected ContainerNode _tubesHolder;
        protected ContainerNode _dropTube;
        protected SpriteNode _jackpotPaddle;
        protected ContainerNode _mainBall;
        protected ControlNode _jackpotPaddleUpper;
        protected ContainerNode _jackpotWinObstacle;
        protected ContainerNode _finishLine;
        protected ContainerNode _dropPointMin;
        protected ContainerNode _dropPointMax;
        protected ButtonNode _commitButton;
        protected BitmapTextEditNode _pathNumber;
        protected ButtonNode _closeWalkthroughBtn;

        /// <summary>
        /// Groups of nodes that share one id, filled by FindAllById; AnimatePin indexes into the
        /// pin group in its enumeration order.
        /// </summary>
        protected IReadOnlyCollection<ContainerNode> _playgroundObstacle;
        protected IReadOnlyCollection<ContainerNode> _playgroundseparator;
        protected IReadOnlyCollection<ContainerNode> _playgroundClearObstacles;
        protected IReadOnlyCollection<ContainerNode> _playgroundQuadObstacle;
        protected IReadOnlyCollection<ContainerNode> _playgroundPinObstacles;
        protected ControlNode _trail;
        protected ControlNode _mainBallSkin;
        #endregion
        public override OrientationInPortrait OrientationInPortrait => OrientationInPortrait.Reverse;

        public BitmapTextNode JackpotValue => _jackpotValue;
        /// <summary>
        /// OnNavigateBack checks this flag; it defaults to true, so back closes the popup until
        /// game code sets it to false.
        /// </summary>
        public bool CanBeClosedByBackButton { get; set; } = true;

        /// <summary>
        /// Several properties expose a field under another name: CloseButton is the finish button,
        /// DropButton the start button, and WalkthroughButton the close-walkthrough button.
        /// </summary>
        public ButtonNode CloseButton => _finishButton;
        public ButtonNode DropButton => _startButton;
        public ButtonNode WalkthroughButton => _closeWalkthroughBtn;
        public ButtonNode InfoButton => _infoButton;

        public ContainerNode DropPointMin => _dropPointMin;
        public ContainerNode DropPointMax => _dropPointMax;
        public BitmapTextEditNode PathNumberInput => _pathNumber;
        public MultilineBitmapTextNode TestInfo => _textBlock;
        public ContainerNode PathInputContainer => _textContainer;
        public ContainerNode Border => _border;
        public IReadOnlyCollection<ContainerNode> PinObstacles => _playgroundPinObstacles;
        public IReadOnlyCollection<ContainerNode> RoundObstacles => _playgroundObstacle;
        public IReadOnlyCollection<ContainerNode> LineObstacles => _playgroundQuadObstacle;
        public IReadOnlyCollection<ContainerNode> TubeSeparators => _playgroundseparator;
        public IReadOnlyCollection<ContainerNode> ClearObstacles => _playgroundClearObstacles;
        public ContainerNode FinishLineObstacle => _finishLine;
        /// <summary>
        /// Typed as AbstractNode although the field is a ContainerNode, so callers see only the
        /// base node members.
        /// </summary>
        public AbstractNode JackpotObstacle => _jackpotWinObstacle;
        public ContainerNode Ball => _mainBall;
        public SpriteNode JackpotPaddle => _jackpotPaddle;
        public ControlNode JackpotUpperPaddle => _jackpotPaddleUpper;
        public ContainerNode DropTube => _dropTube;
        public ContainerNode SummaryScreenHolder => _summaryScreenHolder;
        /// <summary>
        /// ExtraBonusHolder is the node with id reDropHolder.
        /// </summary>
        public ContainerNode ExtraBonusHolder => _reDropHolder;
        public ContainerNode TubesHolder => _tubesHolder;

        public PachinkoMiniGameScreen(ContainerNode rootNode) : base(rootNode)
        {

        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Empties the jackpot text after base initialization, replacing whatever text the
            // scene gave it.
            _jackpotValue.TextRenderer.Text = string.Empty;
        }

        public override bool OnNavigateBack()
        {
            // Returns true whether or not Close runs; turning CanBeClosedByBackButton off skips
            // only the close.
            if (CanBeClosedByBackButton)
            {
                Close();
            }
            return true;
        }
        /// <summary>
        /// These three methods post with PostStateMachineEventAsync and can be awaited, while the
        /// Machine Actions below send synchronously; ShowDropButton targets the dropBall node, not
        /// the start button behind DropButton.
        /// </summary>
        public Task ShowDropButton() { return _dropBall.PostStateMachineEventAsync("show"); }
        public Task HideDropButton() { return _dropBall.PostStateMachineEventAsync("hide"); }
        public Task ShakeScreen() { return _pachinkoMachine.PostStateMachineEventAsync("shake"); }
        /// <summary>
        /// Takes pins in collection order and fires "on" on the pin's first child, e.g.
        /// AnimatePin(2) animates the third pin; an index outside the group makes ElementAt throw,
        /// and a pin with no children makes First throw.
        /// </summary>
        public void AnimatePin(int obstacleIndex) {PinObstacles.ElementAt(obstacleIndex).Children.First().PostStateMachineEvent("on");}
        #region Machine Actions
        /// <summary>
        /// SoundOn and SoundOff only forward to the background music events.
        /// </summary>
        public void SoundOn() { BackgroundMusic_On(); }
        public void SoundOff() { BackgroundMusic_Off(); }
        /// <summary>
        /// Each action sends a literal event string to one node's state machine; these literals are
        /// separate from the States constants, so renaming an event means changing both.
        /// </summary>
        public void PachinkoMachine_Init() => _pachinkoMachine.StateMachine.SendEvent("init"); 
        public void PachinkoMachine_ZoomIn() => _pachinkoMachine.StateMachine.SendEvent("zoom_in"); 
        public void PachinkoMachine_Shake() => _pachinkoMachine.StateMachine.SendEvent("shake"); 
        public void Sides_Default() => _sides.StateMachine.SendEvent("default"); 
        public void Sides_Anim1() => _sides.StateMachine.SendEvent("anim1"); 
        public void Sides_Anim2() => _sides.StateMachine.SendEvent("anim2"); 
        public void InfoButton_Up() => _infoButton.StateMachine.SendEvent("up"); 
        public void InfoButton_Dis() => _infoButton.StateMachine.SendEvent("dis"); 
        public void DropBallSkin_White() => _dropBallSkin.StateMachine.SendEvent("white"); 
        public void DropBallSkin_Black() => _dropBallSkin.StateMachine.SendEvent("black"); 
        public void DropBall_Init() => _dropBall.StateMachine.SendEvent("init"); 
        public void DropBall_Show() => _dropBall.StateMachine.SendEvent("show"); 
        public void DropBall_Static() => _dropBall.StateMachine.SendEvent("static"); 
        public void DropBall_Hide() => _dropBall.StateMachine.SendEvent("hide"); 
        public void StartButton_Dis() => _startButton.StateMachine.SendEvent("dis"); 
        public void StartButton_Up() => _startButton.StateMachine.SendEvent("up"); 
        public void Trail_Normal() => _trail.StateMachine.SendEvent("normal"); 
        public void Trail_Redrop() => _trail.StateMachine.SendEvent("redrop"); 
        public void MainBallSkin_White() => _mainBallSkin.StateMachine.SendEvent("white"); 
        public void MainBallSkin_Black() => _mainBallSkin.StateMachine.SendEvent("black"); 
        public void JackpotPaddleUpper_Init() => _jackpotPaddleUpper.StateMachine.SendEvent("init"); 
        public void JackpotPaddleUpper_Jackpot() => _jackpotPaddleUpper.StateMachine.SendEvent("jackpot"); 
        public void EliteStamp_Default() => _eliteStamp.StateMachine.SendEvent("default"); 
        public void EliteStamp_Show() => _eliteStamp.StateMachine.SendEvent("show"); 
        public void CommitButton_Up() => _commitButton.StateMachine.SendEvent("up"); 
        public void CommitButton_Up1() => _commitButton.StateMachine.SendEvent("up1"); 
        public void TubesDimmingSound_Off() => _tubesDimmingSound.StateMachine.SendEvent("off"); 
        public void TubesDimmingSound_On() => _tubesDimmingSound.StateMachine.SendEvent("on"); 
        public void CountingSound_Off() => _countingSound.StateMachine.SendEvent("off"); 
        public void CountingSound_On() => _countingSound.StateMachine.SendEvent("on"); 
        public void Walkthrough_Hide() => _walkthrough.StateMachine.SendEvent("hide"); 
        public void Walkthrough_Show() => _walkthrough.StateMachine.SendEvent("show"); 
        public void CloseWalkthroughBtn_Up() => _closeWalkthroughBtn.StateMachine.SendEvent("up"); 
        public void FinishButton_Dis() => _finishButton.StateMachine.SendEvent("dis"); 
        public void FinishButton_Up() => _finishButton.StateMachine.SendEvent("up"); 
        public void AnimationControl_Init() => _animationControl.StateMachine.SendEvent("init"); 
        public void AnimationControl_StartAnimations() => _animationControl.StateMachine.SendEvent("start_animations"); 
        public void BackgroundMusic_On() => _backgroundMusic.StateMachine.SendEvent("on"); 
        public void BackgroundMusic_Off() => _backgroundMusic.StateMachine.SendEvent("off"); 
        public void Sounds_Normal() => _sounds.StateMachine.SendEvent("normal"); 
        public void Sounds_Dramatic() => _sounds.StateMachine.SendEvent("dramatic"); 
        public void Sounds_DramaticLoop() => _sounds.StateMachine.SendEvent("dramatic_loop"); 
        public void Sounds_Win() => _sounds.StateMachine.SendEvent("win");
        #endregion
        protected override void InitializeComponents()
        {
			// Top-level nodes come from the scene object; every later lookup searches inside one
			// of them or their descendants, so a parent is always resolved before its children.
			_pachinkoMachine = _sceneObject.FindById<ControlNode>("pachinkoMachine");
			_finishButton = _sceneObject.FindById<ButtonNode>("finishButton");
			_animationControl = _sceneObject.FindById<ControlNode>("animationControl");
			_tutorialHolder = _sceneObject.FindById<ContainerNode>("tutorialHolder");
			_backgroundMusic = _sceneObject.FindById<ControlNode>("backgroundMusic");

			// Local copies only shorten the lookups below; each search stays scoped to that
			// parent.
			var pachinkoMachine = _pachinkoMachine;
			_bg = pachinkoMachine.FindById<SpriteNode>("bg");
			_machine = pachinkoMachine.FindById<RenderStatesNode>("machine");

			var backgroundMusic = _backgroundMusic;
			// sounds is looked up under backgroundMusic, so the Sounds actions reach a child of
			// the background music node rather than that node itself.
			_sounds = backgroundMusic.FindById<ControlNode>("sounds");

			var machine = _machine;
			_jackpotValueSkin = machine.FindById<ContainerNode>("jackpotValueSkin");
			_sides = machine.FindById<ControlNode>("sides");
			_infoButton = machine.FindById<ButtonNode>("infoButton");
			_dropBallSkin = machine.FindById<ControlNode>("dropBallSkin");
			// Ids are passed to FindById exactly as written, including mixed-case ones such as
			// StartButton, TextBlock, Border and DropTube.
			_startButton = machine.FindById<ButtonNode>("StartButton");
			_playground = machine.FindById<ContainerNode>("playground");
			_eliteStamp = machine.FindById<ControlNode>("eliteStamp");
			_summaryScreenHolder = machine.FindById<ContainerNode>("summaryScreenHolder");
			_textBlock = machine.FindById<MultilineBitmapTextNode>("TextBlock");
			_textContainer = machine.FindById<ContainerNode>("TextContainer");
			_tubesDimmingSound = machine.FindById<ControlNode>("tubesDimmingSound");
			_countingSound = machine.FindById<ControlNode>("countingSound");
			_walkthrough = machine.FindById<ControlNode>("walkthrough");
			_reDropHolder = machine.FindById<ContainerNode>("reDropHolder");

			var jackpotValueSkin = _jackpotValueSkin;
			// jackpotValue sits inside jackpotValueSkin and dropBall inside dropBallSkin, so each
			// skin node is resolved first.
			_jackpotValue = jackpotValueSkin.FindById<BitmapTextNode>("jackpotValue");

			var dropBallSkin = _dropBallSkin;
			_dropBall = dropBallSkin.FindById<ControlNode>("dropBall");

			var playground = _playground;
			_border = playground.FindById<ContainerNode>("Border");
			_tubesHolder = playground.FindById<ContainerNode>("tubesHolder");
			_dropTube = playground.FindById<ContainerNode>("DropTube");
			_jackpotPaddle = playground.FindById<SpriteNode>("JackpotPaddle");
			_mainBall = playground.FindById<ContainerNode>("MainBall");
			_jackpotPaddleUpper = playground.FindById<ControlNode>("JackpotPaddleUpper");
			_jackpotWinObstacle = playground.FindById<ContainerNode>("jackpotWinObstacle");
			_finishLine = playground.FindById<ContainerNode>("finishLine");
			// The two drop points are separate nodes exposed as they are; this class does no
			// arithmetic with them.
			_dropPointMin = playground.FindById<ContainerNode>("DropPointMin");
			_dropPointMax = playground.FindById<ContainerNode>("DropPointMax");

			var textContainer = _textContainer;
			_commitButton = textContainer.FindById<ButtonNode>("CommitButton");
			_pathNumber = textContainer.FindById<BitmapTextEditNode>("PathNumber");

			var walkthrough = _walkthrough;
			_closeWalkthroughBtn = walkthrough.FindById<ButtonNode>("closeWalkthroughBtn");

			// FindAllById returns every match under playground, so these ids may repeat in the
			// scene; five groups are collected: round, separator, clear, quad and pin obstacles.
			_playgroundObstacle = playground.FindAllById<ContainerNode>("Obstacle");
			_playgroundseparator = playground.FindAllById<ContainerNode>("separator");
			_playgroundClearObstacles = playground.FindAllById<ContainerNode>("ClearObstacles");
			_playgroundQuadObstacle = playground.FindAllById<ContainerNode>("QuadObstacle");
			_playgroundPinObstacles = playground.FindAllById<ContainerNode>("PinObstacles");

			var mainBall = _mainBall;
			// trail and mainBallSkin are children of MainBall, the node exposed as Ball.
			_trail = mainBall.FindById<ControlNode>("trail");
			_mainBallSkin = mainBall.FindById<ControlNode>("mainBallSkin");

            // The base call comes after all lookups, so it runs with every field above already
            // assigned.
            base.InitializeComponents();
        }

        #region States
        /// <summary>
        /// Event names as constants, grouped by the first node that uses each; many are shared,
        /// e.g. Init also serves dropBall, jackpotPaddleUpper and animationControl, Up serves all
        /// five buttons, and On and Off serve both sound nodes, background music and the pin
        /// animation.
        /// </summary>
        public static class States
        {
            #region pachinkoMachine
            public const string
                Init = "init",
                ZoomIn = "zoom_in",
                Shake = "shake";
            #endregion
            #region sides
            /// <summary>
            /// Default also serves eliteStamp.
            /// </summary>
            public const string
                Default = "default",
                Anim1 = "anim1",
                Anim2 = "anim2";
            #endregion
            #region infoButton
            public const string
                Up = "up",
                Dis = "dis";
            #endregion
            #region dropBallSkin
            /// <summary>
            /// White and Black also serve mainBallSkin.
            /// </summary>
            public const string
                White = "white",
                Black = "black";
            #endregion
            #region dropBall
            /// <summary>
            /// Show and Hide also serve walkthrough, and Show also serves eliteStamp.
            /// </summary>
            public const string
                Show = "show",
                Static = "static",
                Hide = "hide";
            #endregion
            #region trail
            /// <summary>
            /// Normal also serves the sounds node.
            /// </summary>
            public const string
                Normal = "normal",
                Redrop = "redrop";
            #endregion
            #region jackpotPaddleUpper
            public const string
                Jackpot = "jackpot";
            #endregion
            #region commitButton
            /// <summary>
            /// Up1 is a commit-button event distinct from Up.
            /// </summary>
            public const string
                Up1 = "up1";
            #endregion
            #region tubesDimmingSound
            public const string
                Off = "off",
                On = "on";
            #endregion
            #region animationControl
            public const string StartAnimations = "start_animations";
            #endregion
            #region sounds
            /// <summary>
            /// Dramatic, DramaticLoop and Win go only to the sounds node, whose Normal event is
            /// listed under trail above.
            /// </summary>
            public const string
                Dramatic = "dramatic",
                DramaticLoop = "dramatic_loop",
                Win = "win";
            #endregion
        }
        #endregion
    }
}
