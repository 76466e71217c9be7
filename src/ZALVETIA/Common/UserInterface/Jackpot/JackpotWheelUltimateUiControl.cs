/*
 * Connects a six-sector jackpot wheel scene to the shared JackpotWheel behaviour.
 * InitializeComponents finds the scene nodes by id, from Root down to each sector container, and
 * then calls the base. The overridden properties tell the base which node and which state names to
 * use for init, spin start and spin stop. InitializeWheelSectors pairs each sector container with
 * a lose action and a win action. Every action sends one event string to the WheelContent state
 * machine, so these strings have to match the event names in the scene.
 */
namespace ZALVETIA.Common.UserInterface.Jackpot
{
	using Monosyne.Fsm;
	using Monosyne.Scene.V3;
	using Slots.Common.Scene.Resources;

	/// <summary>
	/// The ids looked up in InitializeComponents have to exist in this scene object.
	/// </summary>
	[SceneResource("Jackpot/JackpotMinigame/sceneWheel5.object")]
	public class JackpotWheelUltimateUiControl : JackpotWheel
	{
		/// <summary>
		/// These are event names passed to SendEvent on the WheelContent state machine, not C#
		/// states, so a renamed string here has to be renamed in the scene's state machine too.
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

			public const string SuperWin = "super_win";
			public const string SuperLose = "super_lose";

			public const string UltimateWin = "ultimate_win";
			public const string UltimateLose = "ultimate_lose";

			public const string Start = "start";
			public const string WheelStart = "wheel_start";
			public const string WheelStop = "wheel_stop";
		}

		#region Components
		protected ControlNode _root;
		protected ControlNode _wheelContent;
        protected ContainerNode _wheel;
		protected ContainerNode _ultimate;
		protected ContainerNode _major;
		protected ContainerNode _x25;
		protected ContainerNode _super;
		protected ContainerNode _grand;
		protected ContainerNode _minor;

		/// <summary>
		/// Every action below uses this same node's state machine, so the base and this class drive
		/// one shared FSM.
		/// </summary>
		protected override ControlNode WheelContentSceneObject => _wheelContent;
		protected override string WheelStartStateName => States.WheelStart;
		protected override string WheelEndStateName => States.WheelStop;
		protected override string WheelInitStateName => States.Init;
		#endregion

		public JackpotWheelUltimateUiControl(AbstractNode rootNode)
			: base(rootNode)
		{
		}

		/// <summary>
		/// Every sector gets the same jackpotName, and the lose action always comes before the win
		/// action in each call.
		/// </summary>
		protected override void InitializeWheelSectors(string jackpotName)
		{
			InitializeSector(jackpotName, _ultimate, WheelContent_UltimateLose, WheelContent_UltimateWin);
			InitializeSector(jackpotName, _major, WheelContent_MajorLose, WheelContent_MajorWin);
			InitializeSector(jackpotName, _x25, WheelContent_X25Lose, WheelContent_X25Win);
			InitializeSector(jackpotName, _super, WheelContent_SuperLose, WheelContent_SuperWin);
			InitializeSector(jackpotName, _grand, WheelContent_GrandLose, WheelContent_GrandWin);
			InitializeSector(jackpotName, _minor, WheelContent_MinorLose, WheelContent_MinorWin);
		}
		#region Actions
		public void WheelContent_Init() { _wheelContent.StateMachine.SendEvent(States.Init); }
		
		public void WheelContent_MinorWin() { _wheelContent.StateMachine.SendEvent(States.MinorWin); }
		public void WheelContent_MinorLose() { _wheelContent.StateMachine.SendEvent(States.MinorLose); }

		public void WheelContent_MajorWin() { _wheelContent.StateMachine.SendEvent(States.MajorWin); }
		public void WheelContent_MajorLose() { _wheelContent.StateMachine.SendEvent(States.MajorLose); }

		public void WheelContent_GrandWin() { _wheelContent.StateMachine.SendEvent(States.GrandWin); }
		public void WheelContent_GrandLose() { _wheelContent.StateMachine.SendEvent(States.GrandLose); }

		public void WheelContent_X25Win() { _wheelContent.StateMachine.SendEvent(States.X25Win); }
		public void WheelContent_X25Lose() { _wheelContent.StateMachine.SendEvent(States.X25Lose); }

		public void WheelContent_SuperWin() { _wheelContent.StateMachine.SendEvent(States.SuperWin); }
		public void WheelContent_SuperLose() { _wheelContent.StateMachine.SendEvent(States.SuperLose); }

		public void WheelContent_UltimateWin() { _wheelContent.StateMachine.SendEvent(States.UltimateWin); }
		public void WheelContent_UltimateLose() { _wheelContent.StateMachine.SendEvent(States.UltimateLose); }

		/// <summary>
		/// None of the overridden state-name properties refers to "start", so this event is sent
		/// only when this method is called.
		/// </summary>
		public void WheelContent_Start() { _wheelContent.StateMachine.SendEvent(States.Start); }
		public void WheelContent_WheelStart() { _wheelContent.StateMachine.SendEvent(States.WheelStart); }
		public void WheelContent_WheelStop() { _wheelContent.StateMachine.SendEvent(States.WheelStop); }
		#endregion
			
		/// <summary>
		/// Each lookup searches inside the node found just before it, so the order matters. The six
		/// sector containers are searched under Wheel, not under Root.
		/// </summary>
		protected override void InitializeComponents()
		{
			this._root = this._sceneObject.FindById<ControlNode>("Root");
			this._wheelContent = this._root.FindById<ControlNode>("WheelContent");
			this._wheel = this._wheelContent.FindById<ContainerNode>("Wheel");
			this._ultimate = this._wheel.FindById<ContainerNode>("ultimate");
			this._major = this._wheel.FindById<ContainerNode>("major");
			this._x25 = this._wheel.FindById<ContainerNode>("x25");
			this._super = this._wheel.FindById<ContainerNode>("super");
			this._grand = this._wheel.FindById<ContainerNode>("grand");
			this._minor = this._wheel.FindById<ContainerNode>("minor");

			// This is called last, so the base sees _wheelContent already set when it reads
			// WheelContentSceneObject.
			base.InitializeComponents();
		}
	}
}
