/*
 * Drives a ten-sector prize wheel popup by sending named events to the state machines of nodes in
 * a loaded scene. InitializeComponents resolves every node by id, each parent before its children.
 * OnInitialize then packs the per-sector nodes into lists that share one index order, sector 1 at
 * index 0, and forwards spin-button clicks to SpinClicked, so both must have run before any other
 * member is used. Callers fill the wheel with SetWedgesColor and SetSectorReward, switch its look
 * with the Display and Play methods, and reach single nodes, lights, arrow and sounds through
 * one-line wrappers. No method here rotates Wheel or picks a winning sector.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Screen;
using Slots.Common.API.Model.Advertising;
using Slots.Common.Scene.Resources;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Autofac;
using Monosyne.Ext;
using Monosyne.Fsm;
using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;

namespace ZALVETIA.Common.UI.UserInterface.Advertising
{
	/// <summary>
	/// The scene at this path must contain every node id looked up in InitializeComponents, and
	/// each node's state machine must accept the event names in States.
	/// </summary>
	[SceneResource("IronSource/Wheel/wheelScene.object")]
	public class AdvertisingWheelScreen : PopupV3Layout<Monosyne.Unit>
	{
		#region Layout nodes

		/// <summary>
		/// Found by id from the scene root. Most other nodes are looked up inside it or inside
		/// _wheel, so these two must be assigned first.
		/// </summary>
		protected BoundsLayoutElementNode _bg;
		/// <summary>
		/// The second node resolved from the scene root. The sectors container, frame, spin button,
		/// glows, outer dim and all four sound nodes are looked up inside it, so it must be
		/// assigned before any of them. Wheel does not return this node; it returns _sectors, which
		/// is found inside it.
		/// </summary>
		protected BoundsLayoutElementNode _wheel;

		/// <summary>
		/// Has the same id "bg" as _bg, so it can only be told apart by looking it up inside _bg.
		/// </summary>
		protected ControlNode _bgbg;
		/// <summary>
		/// Back-glow work is split across two nodes: this one takes On and Off, and its child
		/// _backGlowStates takes Glow, FadeIn, FadeOut and Win. DisplaySpinAnimations sends On
		/// here, then Glow to the child. No template method sends Off here, so after a win the glow
		/// stays on until BackGlow_Off is called.
		/// </summary>
		protected ControlNode _backGlow;
		/// <summary>
		/// The container that holds the wedges, sectors and nails. It is exposed as Wheel, so
		/// rotating it turns all of them together.
		/// </summary>
		protected ContainerNode _sectors;
		/// <summary>
		/// Takes Init, Win and Jackpot. It is the only node driven through
		/// PostStateMachineEventAsync, in PlayWinAnimationsAsync, which hands the caller a Task.
		/// The OuterDim_ wrappers send the same events through SendEvent and return nothing to wait
		/// on.
		/// </summary>
		protected ControlNode _outerDim;
		/// <summary>
		/// Parent of all four light rings and the arrow, and itself a state machine with Idle,
		/// Spin, Win and Jackpot. DisplaySpinAnimations puts it in Spin and DisplayWinAnimations
		/// puts it in Win or Jackpot. Only Frame_Idle sends Idle, so bringing the frame back to
		/// rest after a win is a separate call.
		/// </summary>
		protected ControlNode _frame;
		/// <summary>
		/// Its Clicked event is forwarded to SpinClicked once OnInitialize has attached the
		/// handler. Its own state machine takes Up and Disable through SpinBtn_Up and
		/// SpinBtn_Disable. No template method changes its state, so the button looks and behaves
		/// the same during a spin unless the caller sends Disable.
		/// </summary>
		protected ButtonNode _spinBtn;
		/// <summary>
		/// Switched on as the last step of DisplaySpinAnimations and off as the first step of
		/// DisplayWinAnimations. After one spin followed by one win it therefore ends Off.
		/// </summary>
		protected ControlNode _meteoraGlow;
		/// <summary>
		/// Each sound node takes its own set of events, all listed in States. None of the template
		/// methods starts or stops a sound, so every sound in the spin and win sequence has to be
		/// sent by the caller through the wrappers at the end of the Node Control region.
		/// </summary>
		protected ControlNode _mainSound;
		/// <summary>
		/// Its wrappers send ButtonSpinStop and ButtonBigSpin. Only _mainSound's wrappers send the
		/// generic SoundPlay and SoundStop events.
		/// </summary>
		protected ControlNode _buttonSpinSound;
		/// <summary>
		/// Wrapped with three events: SingleSpinStop, SingleSpinBig and SingleSpinLast.
		/// </summary>
		protected ControlNode _singleSpinSound;
		/// <summary>
		/// Wrapped with WheelWinPlay and WheelWinStop. Neither DisplayWinAnimations nor
		/// PlayWinAnimationsAsync sends them, so the win sound is started separately from the win
		/// visuals.
		/// </summary>
		protected ControlNode _wheelWinSound;
		/// <summary>
		/// Found inside _backGlow. DisplaySpinAnimations sends it Glow and DisplayWinAnimations
		/// sends it Win. FadeIn and FadeOut reach it only through their wrappers.
		/// </summary>
		protected ControlNode _backGlowStates;
		/// <summary>
		/// Declared out of numeric order. The Wedges list, not this order, sets the index each
		/// wedge gets.
		/// </summary>
		protected ControlNode _wedge6;
		protected ControlNode _wedge8;
		protected ControlNode _wedge10;
		protected ControlNode _wedge4;
		protected ControlNode _wedge2;
		/// <summary>
		/// Becomes Wedges[0]. Index 0 is even, so a plain reward type at position 0 of
		/// SetWedgesColor's array paints this wedge Color1.
		/// </summary>
		protected ControlNode _wedge1;
		protected ControlNode _wedge3;
		protected ControlNode _wedge5;
		protected ControlNode _wedge7;
		/// <summary>
		/// Becomes Wedges[8]. Since 8 is even, a plain wedge 9 gets Color1, and its neighbour wedge
		/// 10 at Wedges[9] gets Color2.
		/// </summary>
		protected ControlNode _wedge9;
		/// <summary>
		/// Each sector has its own coinsTxt and placeholder children with the same ids, so those
		/// children are found inside their own sector.
		/// </summary>
		protected ControlNode _sector1;
		/// <summary>
		/// Every sector's state machine takes Coins, Chest, Reward, Craft and Default. They are
		/// sent either by SetSectorReward, which also fills a placeholder, or by the SectorN_
		/// wrappers, which only change the state.
		/// </summary>
		protected ControlNode _sector2;
		protected ControlNode _sector3;
		protected ControlNode _sector4;
		protected ControlNode _sector5;
		protected ControlNode _sector6;
		protected ControlNode _sector7;
		protected ControlNode _sector8;
		protected ControlNode _sector9;
		protected ControlNode _sector10;
		/// <summary>
		/// Parent of the nail sprites. It is found inside _sectors, so the nails turn with the
		/// wheel.
		/// </summary>
		protected ContainerNode _nails;
		/// <summary>
		/// Four rings of lights on the frame. Each ring has white 1 to 10 and purple 1 to 24.
		/// Purple 24 is listed first in every ring but is an ordinary member.
		/// </summary>
		protected ControlNode _light_white3;
		protected ControlNode _light_white2;
		protected ControlNode _light_white6;
		protected ControlNode _light_white7;
		protected ControlNode _light_white5;
		protected ControlNode _light_white4;
		protected ControlNode _light_white8;
		protected ControlNode _light_white9;
		protected ControlNode _light_white10;
		protected ControlNode _light_white1;
		protected ControlNode _light_purple24;
		protected ControlNode _light_purple1;
		protected ControlNode _light_purple2;
		protected ControlNode _light_purple3;
		protected ControlNode _light_purple4;
		protected ControlNode _light_purple5;
		protected ControlNode _light_purple6;
		protected ControlNode _light_purple7;
		protected ControlNode _light_purple8;
		protected ControlNode _light_purple9;
		protected ControlNode _light_purple10;
		protected ControlNode _light_purple11;
		protected ControlNode _light_purple12;
		protected ControlNode _light_purple13;
		protected ControlNode _light_purple14;
		protected ControlNode _light_purple15;
		protected ControlNode _light_purple16;
		protected ControlNode _light_purple17;
		protected ControlNode _light_purple18;
		protected ControlNode _light_purple19;
		protected ControlNode _light_purple20;
		protected ControlNode _light_purple21;
		protected ControlNode _light_purple22;
		protected ControlNode _light_purple23;
		/// <summary>
		/// The second ring's ids carry a "light2_" prefix, while the first ring uses plain
		/// "light_". Writing one ring's prefix in place of another's therefore addresses the other
		/// ring's light with the same colour and number.
		/// </summary>
		protected ControlNode _light2_white3;
		protected ControlNode _light2_white2;
		protected ControlNode _light2_white6;
		protected ControlNode _light2_white7;
		protected ControlNode _light2_white5;
		protected ControlNode _light2_white4;
		protected ControlNode _light2_white8;
		protected ControlNode _light2_white9;
		protected ControlNode _light2_white10;
		protected ControlNode _light2_white1;
		protected ControlNode _light2_purple24;
		protected ControlNode _light2_purple1;
		protected ControlNode _light2_purple2;
		protected ControlNode _light2_purple3;
		protected ControlNode _light2_purple4;
		protected ControlNode _light2_purple5;
		protected ControlNode _light2_purple6;
		protected ControlNode _light2_purple7;
		protected ControlNode _light2_purple8;
		protected ControlNode _light2_purple9;
		protected ControlNode _light2_purple10;
		protected ControlNode _light2_purple11;
		protected ControlNode _light2_purple12;
		protected ControlNode _light2_purple13;
		protected ControlNode _light2_purple14;
		protected ControlNode _light2_purple15;
		protected ControlNode _light2_purple16;
		protected ControlNode _light2_purple17;
		protected ControlNode _light2_purple18;
		protected ControlNode _light2_purple19;
		protected ControlNode _light2_purple20;
		protected ControlNode _light2_purple21;
		protected ControlNode _light2_purple22;
		protected ControlNode _light2_purple23;
		/// <summary>
		/// Third ring, ids prefixed "light3_". Its 34 lights, ten white and twenty-four purple, are
		/// resolved and wrapped the same way as the first two rings.
		/// </summary>
		protected ControlNode _light3_white3;
		protected ControlNode _light3_white2;
		protected ControlNode _light3_white6;
		protected ControlNode _light3_white7;
		protected ControlNode _light3_white5;
		protected ControlNode _light3_white4;
		protected ControlNode _light3_white8;
		protected ControlNode _light3_white9;
		protected ControlNode _light3_white10;
		protected ControlNode _light3_white1;
		protected ControlNode _light3_purple24;
		protected ControlNode _light3_purple1;
		protected ControlNode _light3_purple2;
		protected ControlNode _light3_purple3;
		protected ControlNode _light3_purple4;
		protected ControlNode _light3_purple5;
		protected ControlNode _light3_purple6;
		protected ControlNode _light3_purple7;
		protected ControlNode _light3_purple8;
		protected ControlNode _light3_purple9;
		protected ControlNode _light3_purple10;
		protected ControlNode _light3_purple11;
		protected ControlNode _light3_purple12;
		protected ControlNode _light3_purple13;
		protected ControlNode _light3_purple14;
		protected ControlNode _light3_purple15;
		protected ControlNode _light3_purple16;
		protected ControlNode _light3_purple17;
		protected ControlNode _light3_purple18;
		protected ControlNode _light3_purple19;
		protected ControlNode _light3_purple20;
		protected ControlNode _light3_purple21;
		protected ControlNode _light3_purple22;
		protected ControlNode _light3_purple23;
		/// <summary>
		/// Fourth ring, ids prefixed "light4_". Like the others it is searched inside _frame, not
		/// inside _sectors.
		/// </summary>
		protected ControlNode _light4_white3;
		protected ControlNode _light4_white2;
		protected ControlNode _light4_white6;
		protected ControlNode _light4_white7;
		protected ControlNode _light4_white5;
		protected ControlNode _light4_white4;
		protected ControlNode _light4_white8;
		protected ControlNode _light4_white9;
		protected ControlNode _light4_white10;
		protected ControlNode _light4_white1;
		protected ControlNode _light4_purple24;
		protected ControlNode _light4_purple1;
		protected ControlNode _light4_purple2;
		protected ControlNode _light4_purple3;
		protected ControlNode _light4_purple4;
		protected ControlNode _light4_purple5;
		protected ControlNode _light4_purple6;
		protected ControlNode _light4_purple7;
		protected ControlNode _light4_purple8;
		protected ControlNode _light4_purple9;
		protected ControlNode _light4_purple10;
		protected ControlNode _light4_purple11;
		protected ControlNode _light4_purple12;
		protected ControlNode _light4_purple13;
		protected ControlNode _light4_purple14;
		protected ControlNode _light4_purple15;
		protected ControlNode _light4_purple16;
		protected ControlNode _light4_purple17;
		protected ControlNode _light4_purple18;
		protected ControlNode _light4_purple19;
		protected ControlNode _light4_purple20;
		protected ControlNode _light4_purple21;
		protected ControlNode _light4_purple22;
		protected ControlNode _light4_purple23;
		/// <summary>
		/// Found inside _frame, not _sectors, so it stays still while the wheel container turns.
		/// </summary>
		protected ControlNode _arrow;
		/// <summary>
		/// The nails are declared and looked up in an interleaved order, 6, 1, 7, 2 and so on. Each
		/// is resolved by its own id, so the order has no effect, and no list in this class
		/// collects the nails by index.
		/// </summary>
		protected SpriteNode _nail_6;
		protected SpriteNode _nail_1;
		protected SpriteNode _nail_7;
		protected SpriteNode _nail_2;
		protected SpriteNode _nail_8;
		protected SpriteNode _nail_3;
		protected SpriteNode _nail_9;
		protected SpriteNode _nail_4;
		protected SpriteNode _nail_10;
		protected SpriteNode _nail_5;
		/// <summary>
		/// Becomes CoinsPlaceholders[0]. SetSectorReward overwrites its TextRenderer.Format for the
		/// two coin types and leaves it alone for every other type. A sector switched away from
		/// coins therefore keeps its old text in this node.
		/// </summary>
		protected MultilineBitmapTextNode _sector1coinsTxt;
		protected MultilineBitmapTextNode _sector2coinsTxt;
		protected MultilineBitmapTextNode _sector3coinsTxt;
		protected MultilineBitmapTextNode _sector4coinsTxt;
		protected MultilineBitmapTextNode _sector5coinsTxt;
		protected MultilineBitmapTextNode _sector6coinsTxt;
		protected MultilineBitmapTextNode _sector7coinsTxt;
		protected MultilineBitmapTextNode _sector8coinsTxt;
		protected MultilineBitmapTextNode _sector9coinsTxt;
		protected MultilineBitmapTextNode _sector10coinsTxt;
		/// <summary>
		/// Becomes ChestPlaceholders[0]. SetSectorReward attaches the icon for Chest and
		/// IremSteering prizes here.
		/// </summary>
		protected ContainerNode _sector1chestPlaceholder;
		protected ContainerNode _sector2chestPlaceholder;
		protected ContainerNode _sector3chestPlaceholder;
		protected ContainerNode _sector4chestPlaceholder;
		protected ContainerNode _sector5chestPlaceholder;
		protected ContainerNode _sector6chestPlaceholder;
		protected ContainerNode _sector7chestPlaceholder;
		protected ContainerNode _sector8chestPlaceholder;
		protected ContainerNode _sector9chestPlaceholder;
		protected ContainerNode _sector10chestPlaceholder;
		/// <summary>
		/// Becomes RewardPlaceholders[0]. It receives the icon for the six reward-state types,
		/// FivePercentEventCoins through SpeedPart.
		/// </summary>
		protected ContainerNode _sector1rewardPlaceholder;
		protected ContainerNode _sector2rewardPlaceholder;
		protected ContainerNode _sector3rewardPlaceholder;
		protected ContainerNode _sector4rewardPlaceholder;
		protected ContainerNode _sector5rewardPlaceholder;
		protected ContainerNode _sector6rewardPlaceholder;
		protected ContainerNode _sector7rewardPlaceholder;
		protected ContainerNode _sector8rewardPlaceholder;
		protected ContainerNode _sector9rewardPlaceholder;
		protected ContainerNode _sector10rewardPlaceholder;
		/// <summary>
		/// Becomes CraftPlaceholders[0]. It receives the icon for EventCarCraft and AnyCarReward.
		/// </summary>
		protected ContainerNode _sector1craftPlaceholder;
		protected ContainerNode _sector2craftPlaceholder;
		protected ContainerNode _sector3craftPlaceholder;
		protected ContainerNode _sector4craftPlaceholder;
		protected ContainerNode _sector5craftPlaceholder;
		protected ContainerNode _sector6craftPlaceholder;
		protected ContainerNode _sector7craftPlaceholder;
		protected ContainerNode _sector8craftPlaceholder;
		protected ContainerNode _sector9craftPlaceholder;
		protected ContainerNode _sector10craftPlaceholder;

		#endregion

		#region State Groups

		/// <summary>
		/// Event names sent to node state machines. The strings must match the event names in the
		/// scene file. A mismatch fails at run time, not at compile time.
		/// </summary>
		public static class States
		{
			/// <summary>
			/// Sent to _bgbg and to _outerDim by their Init wrappers. One string can serve several
			/// nodes because each node has its own state machine, and the event is only matched
			/// inside the machine it is sent to.
			/// </summary>
			public const string Init = "init";
			/// <summary>
			/// Only _bgbg receives Hide here.
			/// </summary>
			public const string Hide = "hide";
			/// <summary>
			/// Off and On serve the back glow, the meteor glow and every frame light.
			/// </summary>
			public const string Off = "off";
			public const string On = "on";
			/// <summary>
			/// Glow, FadeIn and FadeOut go only to _backGlowStates.
			/// </summary>
			public const string Glow = "glow";
			public const string FadeIn = "fadeIn";
			public const string FadeOut = "fadeOut";
			/// <summary>
			/// Win is sent to three different nodes: _backGlowStates, _frame and _outerDim. Each of
			/// those state machines has to define it.
			/// </summary>
			public const string Win = "win";
			/// <summary>
			/// Wedge colours. SetWedgesColor picks Color1 or Color2 from the parity of the wedge
			/// index.
			/// </summary>
			public const string Color1 = "color1";
			public const string Color2 = "color2";
			/// <summary>
			/// SpecialReward goes only to wedges. Jackpot goes to wedges, _frame and _outerDim.
			/// </summary>
			public const string SpecialReward = "specialReward";
			public const string Jackpot = "jackpot";
			/// <summary>
			/// The five sector events, Coins through Default. Each SetSectorReward call that passes
			/// its guard sends exactly one of them.
			/// </summary>
			public const string Coins = "coins";
			public const string Chest = "chest";
			public const string Reward = "reward";
			public const string Craft = "craft";
			public const string Default = "default";
			/// <summary>
			/// Idle and Spin are frame states, and the four after them belong to the arrow.
			/// </summary>
			public const string Idle = "idle";
			public const string Spin = "spin";
			public const string Static = "static";
			public const string HighSpeed = "highSpeed";
			public const string MiddleSpeed = "middleSpeed";
			public const string Finish = "finish";
			/// <summary>
			/// Up and Disable are the spin button's two wrapped states.
			/// </summary>
			public const string Up = "up";
			public const string Disable = "disable";
			/// <summary>
			/// Uses an underscore form, unlike the camelCase names around it. Keep it as it is,
			/// because it has to match the scene exactly.
			/// </summary>
			public const string SoundPlay = "sound_play";
			/// <summary>
			/// SoundStop pairs with SoundPlay, and both are sent only to _mainSound. The remaining
			/// names each belong to one other sound node.
			/// </summary>
			public const string SoundStop = "sound_stop";
			public const string ButtonSpinStop = "buttonSpinStop";
			public const string ButtonBigSpin = "buttonBigSpin";
			public const string SingleSpinStop = "singleSpinStop";
			public const string SingleSpinBig = "singleSpinBig";
			public const string SingleSpinLast = "singleSpinLast";
			public const string WheelWinStop = "wheelWinStop";
			public const string WheelWinPlay = "wheelWinPlay";
		}
			
		#endregion

		#region Template logic

		/// <summary>
		/// Raised for every spin-button click. This class does not disable the button or ignore
		/// repeated clicks; a subscriber that needs that has to call SpinBtn_Disable itself.
		/// </summary>
		public event Action SpinClicked;

		/// <summary>
		/// Fixed at 10. It must equal the length of Wedges, Sectors, Angles and the placeholder
		/// lists, which all hold exactly ten entries.
		/// </summary>
		public int SectorsCount => 10;
		/// <summary>
		/// Returns the sectors container, not the _wheel layout node. That container is what moves
		/// the wedges, sectors and nails as one.
		/// </summary>
		public ContainerNode Wheel => _sectors;
		/// <summary>
		/// Each sector's own angle from the scene, read once in OnInitialize. Later changes to a
		/// sector's transform are not reflected here. Rotating the Wheel container does not change
		/// these values either, because they belong to the child sectors.
		/// </summary>
		public List<float> Angles { get; private set; }
		/// <summary>
		/// Wedge i + 1 sits at index i. Within this class only SetWedgesColor reads it. The getter
		/// returns the list itself, so a caller that edits its entries changes which nodes
		/// SetWedgesColor indexes.
		/// </summary>
		public List<ControlNode> Wedges { get; private set; }
		/// <summary>
		/// Read by SetSectorReward, both in its guard and to send the sector state. The same
		/// mutable-list caution as Wedges applies.
		/// </summary>
		public List<ControlNode> Sectors { get; private set; }
		/// <summary>
		/// CoinsPlaceholders[i] was found inside Sectors[i], because each coinsTxt lookup searches
		/// its own sector node.
		/// </summary>
		public List<MultilineBitmapTextNode> CoinsPlaceholders { get; private set; }
		/// <summary>
		/// Used by SetSectorReward for Chest and IremSteering.
		/// </summary>
		public List<ContainerNode> ChestPlaceholders { get; private set; }
		public List<ContainerNode> CraftPlaceholders { get; private set; }
		/// <summary>
		/// Used by SetSectorReward for the six reward-state types.
		/// </summary>
		public List<ContainerNode> RewardPlaceholders { get; private set; }


		/// <summary>
		/// The node is passed to the base popup, which loads the scene. The fields stay null until
		/// InitializeComponents runs.
		/// </summary>
		public AdvertisingWheelScreen(ContainerNode node) : base(node)
		{
		}

		/// <summary>
		/// Builds the per-sector lists from fields assigned in InitializeComponents, so it depends
		/// on those lookups already having run. All lists share one index order, sector 1 at index
		/// 0.
		/// </summary>
		protected override void OnInitialize()
		{
			// Base set-up runs first, and the lists are built after it. Until this method finishes
			// the list properties are null, which the null checks in SetSectorReward rely on.
			base.OnInitialize();

			// Listed in numeric order on purpose, so Wedges[i] is wedge i + 1 even though the
			// fields are declared in another order. SetWedgesColor's even/odd rule depends on
			// this.
			Wedges = new List<Monosyne.Scene.V3.ControlNode>
			{
				_wedge1, _wedge2, _wedge3, _wedge4, _wedge5,
				_wedge6, _wedge7, _wedge8, _wedge9, _wedge10
			};

			// Built in the same numeric order as Wedges, so index i means number i + 1 in both
			// lists.
			Sectors = new List<Monosyne.Scene.V3.ControlNode>
			{
				_sector1, _sector2, _sector3, _sector4, _sector5,
				_sector6, _sector7, _sector8, _sector9, _sector10
			};

			// Angles[i] must stay aligned with Sectors[i]. Reordering one list without the other
			// would point the result at the wrong sector.
			Angles = new List<float>
			{
				_sector1.TransformModel.Angle,
				_sector2.TransformModel.Angle,
				_sector3.TransformModel.Angle,
				_sector4.TransformModel.Angle,
				_sector5.TransformModel.Angle,
				_sector6.TransformModel.Angle,
				_sector7.TransformModel.Angle,
				_sector8.TransformModel.Angle,
				_sector9.TransformModel.Angle,
				_sector10.TransformModel.Angle
			};

			// Coin amounts are written as text, while every other prize type uses a container that
			// takes an icon child. That is why this list holds text nodes and the others hold
			// containers.
			CoinsPlaceholders = new List<Monosyne.Scene.V3.MultilineBitmapTextNode>
			{
				_sector1coinsTxt, _sector2coinsTxt, _sector3coinsTxt, 
				_sector4coinsTxt, _sector5coinsTxt, _sector6coinsTxt, 
				_sector7coinsTxt, _sector8coinsTxt, _sector9coinsTxt,
				_sector10coinsTxt
			};

			// Every placeholder list follows the same numbering, so the entry at index i was found
			// inside Sectors[i].
			ChestPlaceholders = new List<Monosyne.Scene.V3.ContainerNode>
			{
				_sector1chestPlaceholder, _sector2chestPlaceholder, _sector3chestPlaceholder, 
				_sector4chestPlaceholder, _sector5chestPlaceholder, _sector6chestPlaceholder, 
				_sector7chestPlaceholder, _sector8chestPlaceholder, _sector9chestPlaceholder,
				_sector10chestPlaceholder
			};

			// Filled from the rewardPlaceholder children resolved at the end of
			// InitializeComponents, one per sector.
			RewardPlaceholders = new List<Monosyne.Scene.V3.ContainerNode>
			{
				_sector1rewardPlaceholder, _sector2rewardPlaceholder, _sector3rewardPlaceholder, 
				_sector4rewardPlaceholder, _sector5rewardPlaceholder, _sector6rewardPlaceholder, 
				_sector7rewardPlaceholder, _sector8rewardPlaceholder, _sector9rewardPlaceholder,
				_sector10rewardPlaceholder
			};

			// Filled from the craftPlaceholder children resolved at the end of
			// InitializeComponents, one per sector.
			CraftPlaceholders = new List<Monosyne.Scene.V3.ContainerNode>
			{
				_sector1craftPlaceholder, _sector2craftPlaceholder, _sector3craftPlaceholder, 
				_sector4craftPlaceholder, _sector5craftPlaceholder, _sector6craftPlaceholder, 
				_sector7craftPlaceholder, _sector8craftPlaceholder, _sector9craftPlaceholder,
				_sector10craftPlaceholder
			};

			// The null-conditional call means a click with no subscribers is simply dropped. The
			// handler is attached once here; nothing in this class detaches it.
			_spinBtn.Clicked += () => SpinClicked?.Invoke();
		}

		/// <summary>
		/// Sets the colour state of wedge i from rewardTypes[i]. Indexing goes through Wedges, so
		/// an array longer than 10 throws ArgumentOutOfRangeException partway through, after the
		/// earlier wedges have already changed. A shorter array leaves the remaining wedges in
		/// whatever state they had. A null array throws at once.
		/// </summary>
		public void SetWedgesColor(AdvertisingRewardType[] rewardTypes)
		{
			// The bound is the array length, not SectorsCount. With a ten-entry array, i runs from
			// 0 to 9 and every wedge gets exactly one event. With an empty array the body never
			// runs and no wedge changes.
			for (var i = 0; i < rewardTypes.Length; i++)
			{
				// Jackpot is checked first, so a jackpot wedge never gets the special or plain
				// colour.
				if (rewardTypes[i] == AdvertisingRewardType.Jackpot)
				{
					// Example: rewardTypes[4] == Jackpot sends Jackpot to Wedges[4], which is
					// wedge 5. A plain type there would have painted it Color1.
					Wedges[i].StateMachine.SendEvent(new Monosyne.Events.ParamEvent<string>(States.Jackpot));
					// continue skips the special-type and parity checks for this index.
					continue;
				}

				// These three types share one highlighted wedge state. IremSteering and
				// AnyCarReward also get icons in SetSectorReward, but the wedge colour only knows
				// "special".
				if (rewardTypes[i] == AdvertisingRewardType.UnlimitedCashWheel 
				    || rewardTypes[i] == AdvertisingRewardType.IremSteering
				    || rewardTypes[i] == AdvertisingRewardType.AnyCarReward)
				{
					// Example: AnyCarReward at index 7 sends SpecialReward to wedge 8, in place of
					// the Color2 its odd index would give.
					Wedges[i].StateMachine.SendEvent(new Monosyne.Events.ParamEvent<string>(States.SpecialReward));
					continue;
				}

				// Plain wedges alternate by index. Index 0, 2, 4 (wedges 1, 3, 5 and so on) get
				// Color1, and the odd ones get Color2. Because ten is even, wedge 10 (Color2) sits
				// next to wedge 1 (Color1), so the pattern never repeats a colour around the ring.
				// A jackpot or special wedge does not shift this pattern for its neighbours.
				if (i % 2 == 0)
				{
					// Example: i = 6 gives 6 % 2 == 0, so a plain wedge 7 gets Color1.
					Wedges[i].StateMachine.SendEvent(new Monosyne.Events.ParamEvent<string>(States.Color1));
					continue;
				}

				// Reached only for an odd i with a plain type. For example, i = 3 gives 3 % 2 ==
				// 1, so wedge 4 gets Color2.
				Wedges[i].StateMachine.SendEvent(new Monosyne.Events.ParamEvent<string>(States.Color2));
			}
		}

		/// <summary>
		/// Sets the prize look of one sector, with index from 0 to 9. Coin types use only amount,
		/// and icon types use only rewardIconUiControl. Each icon call adds another child to a
		/// placeholder, and nothing here removes an earlier one, so calling it twice for the same
		/// sector leaves two icons in it.
		/// </summary>
		public void SetSectorReward(int index, AdvertisingRewardType rewardType, long? amount = null, UiControl rewardIconUiControl = null)
		{
			// The null-conditional operator only guards against lists that are not built yet,
			// before OnInitialize. An index outside 0 to 9 still throws from the list indexer.
			// CraftPlaceholders is not part of this check.
			if (Sectors?[index] == null
			    || RewardPlaceholders?[index] == null
			    || ChestPlaceholders?[index] == null
			    || CoinsPlaceholders?[index] == null)
			    return;
			
			// The sector state picks which placeholder is visible. The icon must go into the
			// placeholder that matches the state sent, or it lands in a hidden container.
			switch (rewardType)
			{
				// These six types all show an icon in the reward placeholder, and amount is
				// ignored for them.
				case AdvertisingRewardType.FivePercentEventCoins:
				case AdvertisingRewardType.TenPercentEventCoins:
				case AdvertisingRewardType.EventExchangePackage:
				case AdvertisingRewardType.Key:
				case AdvertisingRewardType.CylinderHead:
				case AdvertisingRewardType.SpeedPart:
					Sectors[index].StateMachine.SendEvent(new Monosyne.Events.ParamEvent<string>(States.Reward));
					// rewardIconUiControl is passed on as given, including its default of null.
					// This method does not test it before AddChild.
					RewardPlaceholders[index].AddChild(rewardIconUiControl);
					break;
				case AdvertisingRewardType.Chest:
				// Gets the chest layout, and on the wedge side the special colour from
				// SetWedgesColor.
				case AdvertisingRewardType.IremSteering:
					// As in the reward branch, amount is unused here, and the icon goes into the
					// sector's chest placeholder.
					Sectors[index].StateMachine.SendEvent(new Monosyne.Events.ParamEvent<string>(States.Chest));
					ChestPlaceholders[index].AddChild(rewardIconUiControl);
					break;
				case AdvertisingRewardType.EventCarCraft:
				// Shares the craft layout with EventCarCraft, and on the wedge side gets the
				// special colour.
				case AdvertisingRewardType.AnyCarReward:
					// amount is unused here too. The icon goes into the sector's craft
					// placeholder.
					Sectors[index].StateMachine.SendEvent(new Monosyne.Events.ParamEvent<string>(States.Craft));
					CraftPlaceholders[index].AddChild(rewardIconUiControl);
					break;
				case AdvertisingRewardType.Coins:
				// Shown as a coin amount like plain Coins. Its wedge still gets the special colour
				// from SetWedgesColor.
				case AdvertisingRewardType.UnlimitedCashWheel:
					// Both coin types ignore rewardIconUiControl, so a control passed with them is
					// never attached anywhere.
					Sectors[index].StateMachine.SendEvent(new Monosyne.Events.ParamEvent<string>(States.Coins));
					// A missing amount is shown as 0, not as blank text. The amount is shortened
					// by ToShortenedStringEx and prefixed with "@", which the bitmap font renders
					// in place of that character.
					CoinsPlaceholders[index].TextRenderer.Format = "@" + TypeExtensions.ToShortenedStringEx(amount ?? 0);
					// Worked case: amount null gives amount ?? 0 = 0, so the text is "@" followed
					// by ToShortenedStringEx(0). An amount of 1500 passes 1500 instead. How the
					// number is shortened is decided inside TypeExtensions, not here.
					break;
				// Jackpot and any type not listed fall here. The sector shows its default look,
				// nothing is added to a placeholder, and rewardIconUiControl and amount are
				// ignored.
				default:
					// Only the state changes. Children added to placeholders by earlier calls, and
					// earlier coin text, are left in place.
					Sectors[index].StateMachine.SendEvent(new Monosyne.Events.ParamEvent<string>(States.Default));
					// return here and break in the other branches end the method the same way,
					// because nothing follows the switch.
					return;
			}
		}

		/// <summary>
		/// Sets the final still win look straight away. The meteor glow goes off first, then the
		/// frame gets the jackpot or normal win state, then the back glow gets the win state. The
		/// outer dim is not touched here; PlayWinAnimationsAsync drives it.
		/// </summary>
		public void DisplayWinAnimations(AdvertisingRewardType rewardType)
		{
			// Example: for Coins this sends MeteoraGlow Off, then Frame Win, then BackGlowStates
			// Win. For Jackpot only the frame step differs.
			MeteoraGlow_Off();

			// Only the exact Jackpot value picks the jackpot frame. UnlimitedCashWheel and the
			// other special types still get Frame_Win.
			if (rewardType == AdvertisingRewardType.Jackpot)
				Frame_Jackpot();
			else
				Frame_Win();

			// The back glow gets Win for every reward type, Jackpot included.
			BackGlowStates_Win();
		}

		/// <summary>
		/// Posts the matching event to the outer dim and returns that task without awaiting it, so
		/// the caller decides whether to wait for the animation. Only Jackpot gets the jackpot
		/// state; every other type gets Win.
		/// </summary>
		public Task PlayWinAnimationsAsync(AdvertisingRewardType rewardType)
		{
			// The returned Task is whatever PostStateMachineEventAsync gives back. No
			// continuation, timeout or error handling is added here.
			if (rewardType == AdvertisingRewardType.Jackpot)
				return _outerDim.PostStateMachineEventAsync(States.Jackpot);

			// Example: UnlimitedCashWheel gets Win here, the same as plain Coins.
			return _outerDim.PostStateMachineEventAsync(States.Win);
		}

		/// <summary>
		/// Sets the look for while the wheel turns: back glow on and glowing, frame spinning,
		/// meteor glow on. DisplayWinAnimations later turns the meteor glow off, so the two are
		/// meant to be called in that order.
		/// </summary>
		public void DisplaySpinAnimations()
		{
			// Four events go out in this order. The frame lights, arrow and sounds are not touched
			// here and have to be driven through their own wrappers.
			BackGlow_On();
			BackGlowStates_Glow();
			Frame_Spin();
			MeteoraGlow_On();
		}
		#endregion

		#region Node Control Methods
		
        /// <summary>
        /// One-line wrappers that each send a single event from States to one node. They send the
        /// plain string, while the template methods above wrap it in ParamEvent&lt;string&gt;; both
        /// reach the same state machine.
        /// </summary>
        public void Bgbg_Init() => _bgbg.StateMachine.SendEvent(States.Init);
        /// <summary>
        /// _bgbg takes only Init and Hide here, and no template method sends either of them.
        /// </summary>
        public void Bgbg_Hide() => _bgbg.StateMachine.SendEvent(States.Hide);
        /// <summary>
        /// The only method in this class that turns the back glow off.
        /// </summary>
        public void BackGlow_Off() => _backGlow.StateMachine.SendEvent(States.Off);
        public void BackGlow_On() => _backGlow.StateMachine.SendEvent(States.On);
        /// <summary>
        /// DisplaySpinAnimations sends this same event.
        /// </summary>
        public void BackGlowStates_Glow() => _backGlowStates.StateMachine.SendEvent(States.Glow);
        /// <summary>
        /// No template method uses FadeIn or FadeOut.
        /// </summary>
        public void BackGlowStates_FadeIn() => _backGlowStates.StateMachine.SendEvent(States.FadeIn);
        public void BackGlowStates_FadeOut() => _backGlowStates.StateMachine.SendEvent(States.FadeOut);
        /// <summary>
        /// DisplayWinAnimations sends this same event as its last step.
        /// </summary>
        public void BackGlowStates_Win() => _backGlowStates.StateMachine.SendEvent(States.Win);
        /// <summary>
        /// Wedge wrappers follow the field order 6, 8, 10, 4, 2, 1, 3, 5, 7, 9, not index order.
        /// Calling one after SetWedgesColor overrides that wedge only, and the colours of the
        /// others stay as they were.
        /// </summary>
        public void Wedge6_Color1() => _wedge6.StateMachine.SendEvent(States.Color1);
        public void Wedge6_Color2() => _wedge6.StateMachine.SendEvent(States.Color2);
        public void Wedge6_SpecialReward() => _wedge6.StateMachine.SendEvent(States.SpecialReward);
        public void Wedge6_Jackpot() => _wedge6.StateMachine.SendEvent(States.Jackpot);
        public void Wedge8_Color1() => _wedge8.StateMachine.SendEvent(States.Color1);
        public void Wedge8_Color2() => _wedge8.StateMachine.SendEvent(States.Color2);
        public void Wedge8_SpecialReward() => _wedge8.StateMachine.SendEvent(States.SpecialReward);
        public void Wedge8_Jackpot() => _wedge8.StateMachine.SendEvent(States.Jackpot);
        public void Wedge10_Color1() => _wedge10.StateMachine.SendEvent(States.Color1);
        public void Wedge10_Color2() => _wedge10.StateMachine.SendEvent(States.Color2);
        public void Wedge10_SpecialReward() => _wedge10.StateMachine.SendEvent(States.SpecialReward);
        public void Wedge10_Jackpot() => _wedge10.StateMachine.SendEvent(States.Jackpot);
        public void Wedge4_Color1() => _wedge4.StateMachine.SendEvent(States.Color1);
        public void Wedge4_Color2() => _wedge4.StateMachine.SendEvent(States.Color2);
        public void Wedge4_SpecialReward() => _wedge4.StateMachine.SendEvent(States.SpecialReward);
        public void Wedge4_Jackpot() => _wedge4.StateMachine.SendEvent(States.Jackpot);
        public void Wedge2_Color1() => _wedge2.StateMachine.SendEvent(States.Color1);
        public void Wedge2_Color2() => _wedge2.StateMachine.SendEvent(States.Color2);
        public void Wedge2_SpecialReward() => _wedge2.StateMachine.SendEvent(States.SpecialReward);
        public void Wedge2_Jackpot() => _wedge2.StateMachine.SendEvent(States.Jackpot);
        /// <summary>
        /// Wedge1_Color1 matches what SetWedgesColor sends for a plain type at index 0.
        /// </summary>
        public void Wedge1_Color1() => _wedge1.StateMachine.SendEvent(States.Color1);
        public void Wedge1_Color2() => _wedge1.StateMachine.SendEvent(States.Color2);
        public void Wedge1_SpecialReward() => _wedge1.StateMachine.SendEvent(States.SpecialReward);
        public void Wedge1_Jackpot() => _wedge1.StateMachine.SendEvent(States.Jackpot);
        public void Wedge3_Color1() => _wedge3.StateMachine.SendEvent(States.Color1);
        public void Wedge3_Color2() => _wedge3.StateMachine.SendEvent(States.Color2);
        public void Wedge3_SpecialReward() => _wedge3.StateMachine.SendEvent(States.SpecialReward);
        public void Wedge3_Jackpot() => _wedge3.StateMachine.SendEvent(States.Jackpot);
        public void Wedge5_Color1() => _wedge5.StateMachine.SendEvent(States.Color1);
        public void Wedge5_Color2() => _wedge5.StateMachine.SendEvent(States.Color2);
        public void Wedge5_SpecialReward() => _wedge5.StateMachine.SendEvent(States.SpecialReward);
        public void Wedge5_Jackpot() => _wedge5.StateMachine.SendEvent(States.Jackpot);
        public void Wedge7_Color1() => _wedge7.StateMachine.SendEvent(States.Color1);
        public void Wedge7_Color2() => _wedge7.StateMachine.SendEvent(States.Color2);
        public void Wedge7_SpecialReward() => _wedge7.StateMachine.SendEvent(States.SpecialReward);
        public void Wedge7_Jackpot() => _wedge7.StateMachine.SendEvent(States.Jackpot);
        public void Wedge9_Color1() => _wedge9.StateMachine.SendEvent(States.Color1);
        public void Wedge9_Color2() => _wedge9.StateMachine.SendEvent(States.Color2);
        public void Wedge9_SpecialReward() => _wedge9.StateMachine.SendEvent(States.SpecialReward);
        public void Wedge9_Jackpot() => _wedge9.StateMachine.SendEvent(States.Jackpot);
        /// <summary>
        /// Sector wrappers only change the state. Unlike SetSectorReward, they set no coin text and
        /// attach no icon, so a placeholder shown this way keeps whatever it already holds.
        /// </summary>
        public void Sector1_Coins() => _sector1.StateMachine.SendEvent(States.Coins);
        public void Sector1_Chest() => _sector1.StateMachine.SendEvent(States.Chest);
        public void Sector1_Reward() => _sector1.StateMachine.SendEvent(States.Reward);
        public void Sector1_Craft() => _sector1.StateMachine.SendEvent(States.Craft);
        /// <summary>
        /// Sector1_Default matches SetSectorReward's default branch for index 0.
        /// </summary>
        public void Sector1_Default() => _sector1.StateMachine.SendEvent(States.Default);
        public void Sector2_Coins() => _sector2.StateMachine.SendEvent(States.Coins);
        public void Sector2_Chest() => _sector2.StateMachine.SendEvent(States.Chest);
        public void Sector2_Reward() => _sector2.StateMachine.SendEvent(States.Reward);
        public void Sector2_Craft() => _sector2.StateMachine.SendEvent(States.Craft);
        public void Sector2_Default() => _sector2.StateMachine.SendEvent(States.Default);
        public void Sector3_Coins() => _sector3.StateMachine.SendEvent(States.Coins);
        public void Sector3_Chest() => _sector3.StateMachine.SendEvent(States.Chest);
        public void Sector3_Reward() => _sector3.StateMachine.SendEvent(States.Reward);
        public void Sector3_Craft() => _sector3.StateMachine.SendEvent(States.Craft);
        public void Sector3_Default() => _sector3.StateMachine.SendEvent(States.Default);
        public void Sector4_Coins() => _sector4.StateMachine.SendEvent(States.Coins);
        public void Sector4_Chest() => _sector4.StateMachine.SendEvent(States.Chest);
        public void Sector4_Reward() => _sector4.StateMachine.SendEvent(States.Reward);
        public void Sector4_Craft() => _sector4.StateMachine.SendEvent(States.Craft);
        public void Sector4_Default() => _sector4.StateMachine.SendEvent(States.Default);
        public void Sector5_Coins() => _sector5.StateMachine.SendEvent(States.Coins);
        public void Sector5_Chest() => _sector5.StateMachine.SendEvent(States.Chest);
        public void Sector5_Reward() => _sector5.StateMachine.SendEvent(States.Reward);
        public void Sector5_Craft() => _sector5.StateMachine.SendEvent(States.Craft);
        public void Sector5_Default() => _sector5.StateMachine.SendEvent(States.Default);
        public void Sector6_Coins() => _sector6.StateMachine.SendEvent(States.Coins);
        public void Sector6_Chest() => _sector6.StateMachine.SendEvent(States.Chest);
        public void Sector6_Reward() => _sector6.StateMachine.SendEvent(States.Reward);
        public void Sector6_Craft() => _sector6.StateMachine.SendEvent(States.Craft);
        public void Sector6_Default() => _sector6.StateMachine.SendEvent(States.Default);
        public void Sector7_Coins() => _sector7.StateMachine.SendEvent(States.Coins);
        public void Sector7_Chest() => _sector7.StateMachine.SendEvent(States.Chest);
        public void Sector7_Reward() => _sector7.StateMachine.SendEvent(States.Reward);
        public void Sector7_Craft() => _sector7.StateMachine.SendEvent(States.Craft);
        public void Sector7_Default() => _sector7.StateMachine.SendEvent(States.Default);
        public void Sector8_Coins() => _sector8.StateMachine.SendEvent(States.Coins);
        public void Sector8_Chest() => _sector8.StateMachine.SendEvent(States.Chest);
        public void Sector8_Reward() => _sector8.StateMachine.SendEvent(States.Reward);
        public void Sector8_Craft() => _sector8.StateMachine.SendEvent(States.Craft);
        public void Sector8_Default() => _sector8.StateMachine.SendEvent(States.Default);
        public void Sector9_Coins() => _sector9.StateMachine.SendEvent(States.Coins);
        public void Sector9_Chest() => _sector9.StateMachine.SendEvent(States.Chest);
        public void Sector9_Reward() => _sector9.StateMachine.SendEvent(States.Reward);
        public void Sector9_Craft() => _sector9.StateMachine.SendEvent(States.Craft);
        public void Sector9_Default() => _sector9.StateMachine.SendEvent(States.Default);
        public void Sector10_Coins() => _sector10.StateMachine.SendEvent(States.Coins);
        public void Sector10_Chest() => _sector10.StateMachine.SendEvent(States.Chest);
        public void Sector10_Reward() => _sector10.StateMachine.SendEvent(States.Reward);
        public void Sector10_Craft() => _sector10.StateMachine.SendEvent(States.Craft);
        public void Sector10_Default() => _sector10.StateMachine.SendEvent(States.Default);
        /// <summary>
        /// Init is the only outer-dim event here besides Win and Jackpot, and no template method
        /// sends it.
        /// </summary>
        public void OuterDim_Init() => _outerDim.StateMachine.SendEvent(States.Init);
        /// <summary>
        /// The same event that PlayWinAnimationsAsync posts for non-jackpot types, but sent without
        /// returning a Task.
        /// </summary>
        public void OuterDim_Win() => _outerDim.StateMachine.SendEvent(States.Win);
        public void OuterDim_Jackpot() => _outerDim.StateMachine.SendEvent(States.Jackpot);
        /// <summary>
        /// The only method that sends Idle to the frame.
        /// </summary>
        public void Frame_Idle() => _frame.StateMachine.SendEvent(States.Idle);
        /// <summary>
        /// Also the frame step of DisplaySpinAnimations.
        /// </summary>
        public void Frame_Spin() => _frame.StateMachine.SendEvent(States.Spin);
        /// <summary>
        /// Frame_Win and Frame_Jackpot are the two branches DisplayWinAnimations chooses between.
        /// </summary>
        public void Frame_Win() => _frame.StateMachine.SendEvent(States.Win);
        public void Frame_Jackpot() => _frame.StateMachine.SendEvent(States.Jackpot);
        /// <summary>
        /// Frame lights can each be switched one by one. No method here switches a whole ring at
        /// once, so any pattern has to be sequenced by the caller.
        /// </summary>
        public void LightWhite3_Off() => _light_white3.StateMachine.SendEvent(States.Off);
        /// <summary>
        /// Each light has exactly one On and one Off wrapper. None of them reads back the light's
        /// current state, so the caller has to track it.
        /// </summary>
        public void LightWhite3_On() => _light_white3.StateMachine.SendEvent(States.On);
        public void LightWhite2_Off() => _light_white2.StateMachine.SendEvent(States.Off);
        public void LightWhite2_On() => _light_white2.StateMachine.SendEvent(States.On);
        public void LightWhite6_Off() => _light_white6.StateMachine.SendEvent(States.Off);
        public void LightWhite6_On() => _light_white6.StateMachine.SendEvent(States.On);
        public void LightWhite7_Off() => _light_white7.StateMachine.SendEvent(States.Off);
        public void LightWhite7_On() => _light_white7.StateMachine.SendEvent(States.On);
        public void LightWhite5_Off() => _light_white5.StateMachine.SendEvent(States.Off);
        public void LightWhite5_On() => _light_white5.StateMachine.SendEvent(States.On);
        public void LightWhite4_Off() => _light_white4.StateMachine.SendEvent(States.Off);
        public void LightWhite4_On() => _light_white4.StateMachine.SendEvent(States.On);
        public void LightWhite8_Off() => _light_white8.StateMachine.SendEvent(States.Off);
        public void LightWhite8_On() => _light_white8.StateMachine.SendEvent(States.On);
        public void LightWhite9_Off() => _light_white9.StateMachine.SendEvent(States.Off);
        public void LightWhite9_On() => _light_white9.StateMachine.SendEvent(States.On);
        public void LightWhite10_Off() => _light_white10.StateMachine.SendEvent(States.Off);
        public void LightWhite10_On() => _light_white10.StateMachine.SendEvent(States.On);
        public void LightWhite1_Off() => _light_white1.StateMachine.SendEvent(States.Off);
        public void LightWhite1_On() => _light_white1.StateMachine.SendEvent(States.On);
        public void LightPurple24_Off() => _light_purple24.StateMachine.SendEvent(States.Off);
        public void LightPurple24_On() => _light_purple24.StateMachine.SendEvent(States.On);
        public void LightPurple1_Off() => _light_purple1.StateMachine.SendEvent(States.Off);
        public void LightPurple1_On() => _light_purple1.StateMachine.SendEvent(States.On);
        public void LightPurple2_Off() => _light_purple2.StateMachine.SendEvent(States.Off);
        public void LightPurple2_On() => _light_purple2.StateMachine.SendEvent(States.On);
        public void LightPurple3_Off() => _light_purple3.StateMachine.SendEvent(States.Off);
        public void LightPurple3_On() => _light_purple3.StateMachine.SendEvent(States.On);
        public void LightPurple4_Off() => _light_purple4.StateMachine.SendEvent(States.Off);
        public void LightPurple4_On() => _light_purple4.StateMachine.SendEvent(States.On);
        public void LightPurple5_Off() => _light_purple5.StateMachine.SendEvent(States.Off);
        public void LightPurple5_On() => _light_purple5.StateMachine.SendEvent(States.On);
        public void LightPurple6_Off() => _light_purple6.StateMachine.SendEvent(States.Off);
        public void LightPurple6_On() => _light_purple6.StateMachine.SendEvent(States.On);
        public void LightPurple7_Off() => _light_purple7.StateMachine.SendEvent(States.Off);
        public void LightPurple7_On() => _light_purple7.StateMachine.SendEvent(States.On);
        public void LightPurple8_Off() => _light_purple8.StateMachine.SendEvent(States.Off);
        public void LightPurple8_On() => _light_purple8.StateMachine.SendEvent(States.On);
        public void LightPurple9_Off() => _light_purple9.StateMachine.SendEvent(States.Off);
        public void LightPurple9_On() => _light_purple9.StateMachine.SendEvent(States.On);
        public void LightPurple10_Off() => _light_purple10.StateMachine.SendEvent(States.Off);
        public void LightPurple10_On() => _light_purple10.StateMachine.SendEvent(States.On);
        public void LightPurple11_Off() => _light_purple11.StateMachine.SendEvent(States.Off);
        public void LightPurple11_On() => _light_purple11.StateMachine.SendEvent(States.On);
        public void LightPurple12_Off() => _light_purple12.StateMachine.SendEvent(States.Off);
        public void LightPurple12_On() => _light_purple12.StateMachine.SendEvent(States.On);
        public void LightPurple13_Off() => _light_purple13.StateMachine.SendEvent(States.Off);
        public void LightPurple13_On() => _light_purple13.StateMachine.SendEvent(States.On);
        public void LightPurple14_Off() => _light_purple14.StateMachine.SendEvent(States.Off);
        public void LightPurple14_On() => _light_purple14.StateMachine.SendEvent(States.On);
        public void LightPurple15_Off() => _light_purple15.StateMachine.SendEvent(States.Off);
        public void LightPurple15_On() => _light_purple15.StateMachine.SendEvent(States.On);
        public void LightPurple16_Off() => _light_purple16.StateMachine.SendEvent(States.Off);
        public void LightPurple16_On() => _light_purple16.StateMachine.SendEvent(States.On);
        public void LightPurple17_Off() => _light_purple17.StateMachine.SendEvent(States.Off);
        public void LightPurple17_On() => _light_purple17.StateMachine.SendEvent(States.On);
        public void LightPurple18_Off() => _light_purple18.StateMachine.SendEvent(States.Off);
        public void LightPurple18_On() => _light_purple18.StateMachine.SendEvent(States.On);
        public void LightPurple19_Off() => _light_purple19.StateMachine.SendEvent(States.Off);
        public void LightPurple19_On() => _light_purple19.StateMachine.SendEvent(States.On);
        public void LightPurple20_Off() => _light_purple20.StateMachine.SendEvent(States.Off);
        public void LightPurple20_On() => _light_purple20.StateMachine.SendEvent(States.On);
        public void LightPurple21_Off() => _light_purple21.StateMachine.SendEvent(States.Off);
        public void LightPurple21_On() => _light_purple21.StateMachine.SendEvent(States.On);
        public void LightPurple22_Off() => _light_purple22.StateMachine.SendEvent(States.Off);
        public void LightPurple22_On() => _light_purple22.StateMachine.SendEvent(States.On);
        public void LightPurple23_Off() => _light_purple23.StateMachine.SendEvent(States.Off);
        public void LightPurple23_On() => _light_purple23.StateMachine.SendEvent(States.On);
        /// <summary>
        /// Ring 2 wrappers mirror ring 1 one to one under the Light2 prefix. Ring 1 wrappers carry
        /// no number after Light.
        /// </summary>
        public void Light2White3_Off() => _light2_white3.StateMachine.SendEvent(States.Off);
        public void Light2White3_On() => _light2_white3.StateMachine.SendEvent(States.On);
        public void Light2White2_Off() => _light2_white2.StateMachine.SendEvent(States.Off);
        public void Light2White2_On() => _light2_white2.StateMachine.SendEvent(States.On);
        public void Light2White6_Off() => _light2_white6.StateMachine.SendEvent(States.Off);
        public void Light2White6_On() => _light2_white6.StateMachine.SendEvent(States.On);
        public void Light2White7_Off() => _light2_white7.StateMachine.SendEvent(States.Off);
        public void Light2White7_On() => _light2_white7.StateMachine.SendEvent(States.On);
        public void Light2White5_Off() => _light2_white5.StateMachine.SendEvent(States.Off);
        public void Light2White5_On() => _light2_white5.StateMachine.SendEvent(States.On);
        public void Light2White4_Off() => _light2_white4.StateMachine.SendEvent(States.Off);
        public void Light2White4_On() => _light2_white4.StateMachine.SendEvent(States.On);
        public void Light2White8_Off() => _light2_white8.StateMachine.SendEvent(States.Off);
        public void Light2White8_On() => _light2_white8.StateMachine.SendEvent(States.On);
        public void Light2White9_Off() => _light2_white9.StateMachine.SendEvent(States.Off);
        public void Light2White9_On() => _light2_white9.StateMachine.SendEvent(States.On);
        public void Light2White10_Off() => _light2_white10.StateMachine.SendEvent(States.Off);
        public void Light2White10_On() => _light2_white10.StateMachine.SendEvent(States.On);
        public void Light2White1_Off() => _light2_white1.StateMachine.SendEvent(States.Off);
        public void Light2White1_On() => _light2_white1.StateMachine.SendEvent(States.On);
        public void Light2Purple24_Off() => _light2_purple24.StateMachine.SendEvent(States.Off);
        public void Light2Purple24_On() => _light2_purple24.StateMachine.SendEvent(States.On);
        public void Light2Purple1_Off() => _light2_purple1.StateMachine.SendEvent(States.Off);
        public void Light2Purple1_On() => _light2_purple1.StateMachine.SendEvent(States.On);
        public void Light2Purple2_Off() => _light2_purple2.StateMachine.SendEvent(States.Off);
        public void Light2Purple2_On() => _light2_purple2.StateMachine.SendEvent(States.On);
        public void Light2Purple3_Off() => _light2_purple3.StateMachine.SendEvent(States.Off);
        public void Light2Purple3_On() => _light2_purple3.StateMachine.SendEvent(States.On);
        public void Light2Purple4_Off() => _light2_purple4.StateMachine.SendEvent(States.Off);
        public void Light2Purple4_On() => _light2_purple4.StateMachine.SendEvent(States.On);
        public void Light2Purple5_Off() => _light2_purple5.StateMachine.SendEvent(States.Off);
        public void Light2Purple5_On() => _light2_purple5.StateMachine.SendEvent(States.On);
        public void Light2Purple6_Off() => _light2_purple6.StateMachine.SendEvent(States.Off);
        public void Light2Purple6_On() => _light2_purple6.StateMachine.SendEvent(States.On);
        public void Light2Purple7_Off() => _light2_purple7.StateMachine.SendEvent(States.Off);
        public void Light2Purple7_On() => _light2_purple7.StateMachine.SendEvent(States.On);
        public void Light2Purple8_Off() => _light2_purple8.StateMachine.SendEvent(States.Off);
        public void Light2Purple8_On() => _light2_purple8.StateMachine.SendEvent(States.On);
        public void Light2Purple9_Off() => _light2_purple9.StateMachine.SendEvent(States.Off);
        public void Light2Purple9_On() => _light2_purple9.StateMachine.SendEvent(States.On);
        public void Light2Purple10_Off() => _light2_purple10.StateMachine.SendEvent(States.Off);
        public void Light2Purple10_On() => _light2_purple10.StateMachine.SendEvent(States.On);
        public void Light2Purple11_Off() => _light2_purple11.StateMachine.SendEvent(States.Off);
        public void Light2Purple11_On() => _light2_purple11.StateMachine.SendEvent(States.On);
        public void Light2Purple12_Off() => _light2_purple12.StateMachine.SendEvent(States.Off);
        public void Light2Purple12_On() => _light2_purple12.StateMachine.SendEvent(States.On);
        public void Light2Purple13_Off() => _light2_purple13.StateMachine.SendEvent(States.Off);
        public void Light2Purple13_On() => _light2_purple13.StateMachine.SendEvent(States.On);
        public void Light2Purple14_Off() => _light2_purple14.StateMachine.SendEvent(States.Off);
        public void Light2Purple14_On() => _light2_purple14.StateMachine.SendEvent(States.On);
        public void Light2Purple15_Off() => _light2_purple15.StateMachine.SendEvent(States.Off);
        public void Light2Purple15_On() => _light2_purple15.StateMachine.SendEvent(States.On);
        public void Light2Purple16_Off() => _light2_purple16.StateMachine.SendEvent(States.Off);
        public void Light2Purple16_On() => _light2_purple16.StateMachine.SendEvent(States.On);
        public void Light2Purple17_Off() => _light2_purple17.StateMachine.SendEvent(States.Off);
        public void Light2Purple17_On() => _light2_purple17.StateMachine.SendEvent(States.On);
        public void Light2Purple18_Off() => _light2_purple18.StateMachine.SendEvent(States.Off);
        public void Light2Purple18_On() => _light2_purple18.StateMachine.SendEvent(States.On);
        public void Light2Purple19_Off() => _light2_purple19.StateMachine.SendEvent(States.Off);
        public void Light2Purple19_On() => _light2_purple19.StateMachine.SendEvent(States.On);
        public void Light2Purple20_Off() => _light2_purple20.StateMachine.SendEvent(States.Off);
        public void Light2Purple20_On() => _light2_purple20.StateMachine.SendEvent(States.On);
        public void Light2Purple21_Off() => _light2_purple21.StateMachine.SendEvent(States.Off);
        public void Light2Purple21_On() => _light2_purple21.StateMachine.SendEvent(States.On);
        public void Light2Purple22_Off() => _light2_purple22.StateMachine.SendEvent(States.Off);
        public void Light2Purple22_On() => _light2_purple22.StateMachine.SendEvent(States.On);
        public void Light2Purple23_Off() => _light2_purple23.StateMachine.SendEvent(States.Off);
        public void Light2Purple23_On() => _light2_purple23.StateMachine.SendEvent(States.On);
        /// <summary>
        /// Ring 3 follows the same pattern under the Light3 prefix.
        /// </summary>
        public void Light3White3_Off() => _light3_white3.StateMachine.SendEvent(States.Off);
        public void Light3White3_On() => _light3_white3.StateMachine.SendEvent(States.On);
        public void Light3White2_Off() => _light3_white2.StateMachine.SendEvent(States.Off);
        public void Light3White2_On() => _light3_white2.StateMachine.SendEvent(States.On);
        public void Light3White6_Off() => _light3_white6.StateMachine.SendEvent(States.Off);
        public void Light3White6_On() => _light3_white6.StateMachine.SendEvent(States.On);
        public void Light3White7_Off() => _light3_white7.StateMachine.SendEvent(States.Off);
        public void Light3White7_On() => _light3_white7.StateMachine.SendEvent(States.On);
        public void Light3White5_Off() => _light3_white5.StateMachine.SendEvent(States.Off);
        public void Light3White5_On() => _light3_white5.StateMachine.SendEvent(States.On);
        public void Light3White4_Off() => _light3_white4.StateMachine.SendEvent(States.Off);
        public void Light3White4_On() => _light3_white4.StateMachine.SendEvent(States.On);
        public void Light3White8_Off() => _light3_white8.StateMachine.SendEvent(States.Off);
        public void Light3White8_On() => _light3_white8.StateMachine.SendEvent(States.On);
        public void Light3White9_Off() => _light3_white9.StateMachine.SendEvent(States.Off);
        public void Light3White9_On() => _light3_white9.StateMachine.SendEvent(States.On);
        public void Light3White10_Off() => _light3_white10.StateMachine.SendEvent(States.Off);
        public void Light3White10_On() => _light3_white10.StateMachine.SendEvent(States.On);
        public void Light3White1_Off() => _light3_white1.StateMachine.SendEvent(States.Off);
        public void Light3White1_On() => _light3_white1.StateMachine.SendEvent(States.On);
        public void Light3Purple24_Off() => _light3_purple24.StateMachine.SendEvent(States.Off);
        public void Light3Purple24_On() => _light3_purple24.StateMachine.SendEvent(States.On);
        public void Light3Purple1_Off() => _light3_purple1.StateMachine.SendEvent(States.Off);
        public void Light3Purple1_On() => _light3_purple1.StateMachine.SendEvent(States.On);
        public void Light3Purple2_Off() => _light3_purple2.StateMachine.SendEvent(States.Off);
        public void Light3Purple2_On() => _light3_purple2.StateMachine.SendEvent(States.On);
        public void Light3Purple3_Off() => _light3_purple3.StateMachine.SendEvent(States.Off);
        public void Light3Purple3_On() => _light3_purple3.StateMachine.SendEvent(States.On);
        public void Light3Purple4_Off() => _light3_purple4.StateMachine.SendEvent(States.Off);
        public void Light3Purple4_On() => _light3_purple4.StateMachine.SendEvent(States.On);
        public void Light3Purple5_Off() => _light3_purple5.StateMachine.SendEvent(States.Off);
        public void Light3Purple5_On() => _light3_purple5.StateMachine.SendEvent(States.On);
        public void Light3Purple6_Off() => _light3_purple6.StateMachine.SendEvent(States.Off);
        public void Light3Purple6_On() => _light3_purple6.StateMachine.SendEvent(States.On);
        public void Light3Purple7_Off() => _light3_purple7.StateMachine.SendEvent(States.Off);
        public void Light3Purple7_On() => _light3_purple7.StateMachine.SendEvent(States.On);
        public void Light3Purple8_Off() => _light3_purple8.StateMachine.SendEvent(States.Off);
        public void Light3Purple8_On() => _light3_purple8.StateMachine.SendEvent(States.On);
        public void Light3Purple9_Off() => _light3_purple9.StateMachine.SendEvent(States.Off);
        public void Light3Purple9_On() => _light3_purple9.StateMachine.SendEvent(States.On);
        public void Light3Purple10_Off() => _light3_purple10.StateMachine.SendEvent(States.Off);
        public void Light3Purple10_On() => _light3_purple10.StateMachine.SendEvent(States.On);
        public void Light3Purple11_Off() => _light3_purple11.StateMachine.SendEvent(States.Off);
        public void Light3Purple11_On() => _light3_purple11.StateMachine.SendEvent(States.On);
        public void Light3Purple12_Off() => _light3_purple12.StateMachine.SendEvent(States.Off);
        public void Light3Purple12_On() => _light3_purple12.StateMachine.SendEvent(States.On);
        public void Light3Purple13_Off() => _light3_purple13.StateMachine.SendEvent(States.Off);
        public void Light3Purple13_On() => _light3_purple13.StateMachine.SendEvent(States.On);
        public void Light3Purple14_Off() => _light3_purple14.StateMachine.SendEvent(States.Off);
        public void Light3Purple14_On() => _light3_purple14.StateMachine.SendEvent(States.On);
        public void Light3Purple15_Off() => _light3_purple15.StateMachine.SendEvent(States.Off);
        public void Light3Purple15_On() => _light3_purple15.StateMachine.SendEvent(States.On);
        public void Light3Purple16_Off() => _light3_purple16.StateMachine.SendEvent(States.Off);
        public void Light3Purple16_On() => _light3_purple16.StateMachine.SendEvent(States.On);
        public void Light3Purple17_Off() => _light3_purple17.StateMachine.SendEvent(States.Off);
        public void Light3Purple17_On() => _light3_purple17.StateMachine.SendEvent(States.On);
        public void Light3Purple18_Off() => _light3_purple18.StateMachine.SendEvent(States.Off);
        public void Light3Purple18_On() => _light3_purple18.StateMachine.SendEvent(States.On);
        public void Light3Purple19_Off() => _light3_purple19.StateMachine.SendEvent(States.Off);
        public void Light3Purple19_On() => _light3_purple19.StateMachine.SendEvent(States.On);
        public void Light3Purple20_Off() => _light3_purple20.StateMachine.SendEvent(States.Off);
        public void Light3Purple20_On() => _light3_purple20.StateMachine.SendEvent(States.On);
        public void Light3Purple21_Off() => _light3_purple21.StateMachine.SendEvent(States.Off);
        public void Light3Purple21_On() => _light3_purple21.StateMachine.SendEvent(States.On);
        public void Light3Purple22_Off() => _light3_purple22.StateMachine.SendEvent(States.Off);
        public void Light3Purple22_On() => _light3_purple22.StateMachine.SendEvent(States.On);
        public void Light3Purple23_Off() => _light3_purple23.StateMachine.SendEvent(States.Off);
        public void Light3Purple23_On() => _light3_purple23.StateMachine.SendEvent(States.On);
        /// <summary>
        /// In ring 4 the white lights list On before Off, unlike the other rings. The order of
        /// these one-line methods has no effect.
        /// </summary>
        public void Light4White3_On() => _light4_white3.StateMachine.SendEvent(States.On);
        public void Light4White3_Off() => _light4_white3.StateMachine.SendEvent(States.Off);
        public void Light4White2_On() => _light4_white2.StateMachine.SendEvent(States.On);
        public void Light4White2_Off() => _light4_white2.StateMachine.SendEvent(States.Off);
        public void Light4White6_On() => _light4_white6.StateMachine.SendEvent(States.On);
        public void Light4White6_Off() => _light4_white6.StateMachine.SendEvent(States.Off);
        public void Light4White7_On() => _light4_white7.StateMachine.SendEvent(States.On);
        public void Light4White7_Off() => _light4_white7.StateMachine.SendEvent(States.Off);
        public void Light4White5_On() => _light4_white5.StateMachine.SendEvent(States.On);
        public void Light4White5_Off() => _light4_white5.StateMachine.SendEvent(States.Off);
        public void Light4White4_On() => _light4_white4.StateMachine.SendEvent(States.On);
        public void Light4White4_Off() => _light4_white4.StateMachine.SendEvent(States.Off);
        public void Light4White8_On() => _light4_white8.StateMachine.SendEvent(States.On);
        public void Light4White8_Off() => _light4_white8.StateMachine.SendEvent(States.Off);
        public void Light4White9_On() => _light4_white9.StateMachine.SendEvent(States.On);
        public void Light4White9_Off() => _light4_white9.StateMachine.SendEvent(States.Off);
        public void Light4White10_On() => _light4_white10.StateMachine.SendEvent(States.On);
        public void Light4White10_Off() => _light4_white10.StateMachine.SendEvent(States.Off);
        public void Light4White1_On() => _light4_white1.StateMachine.SendEvent(States.On);
        public void Light4White1_Off() => _light4_white1.StateMachine.SendEvent(States.Off);
        /// <summary>
        /// From purple 24 onward, ring 4 returns to the Off-then-On order of the other rings.
        /// </summary>
        public void Light4Purple24_Off() => _light4_purple24.StateMachine.SendEvent(States.Off);
        public void Light4Purple24_On() => _light4_purple24.StateMachine.SendEvent(States.On);
        public void Light4Purple1_Off() => _light4_purple1.StateMachine.SendEvent(States.Off);
        public void Light4Purple1_On() => _light4_purple1.StateMachine.SendEvent(States.On);
        public void Light4Purple2_Off() => _light4_purple2.StateMachine.SendEvent(States.Off);
        public void Light4Purple2_On() => _light4_purple2.StateMachine.SendEvent(States.On);
        public void Light4Purple3_Off() => _light4_purple3.StateMachine.SendEvent(States.Off);
        public void Light4Purple3_On() => _light4_purple3.StateMachine.SendEvent(States.On);
        public void Light4Purple4_Off() => _light4_purple4.StateMachine.SendEvent(States.Off);
        public void Light4Purple4_On() => _light4_purple4.StateMachine.SendEvent(States.On);
        public void Light4Purple5_Off() => _light4_purple5.StateMachine.SendEvent(States.Off);
        public void Light4Purple5_On() => _light4_purple5.StateMachine.SendEvent(States.On);
        public void Light4Purple6_Off() => _light4_purple6.StateMachine.SendEvent(States.Off);
        public void Light4Purple6_On() => _light4_purple6.StateMachine.SendEvent(States.On);
        public void Light4Purple7_Off() => _light4_purple7.StateMachine.SendEvent(States.Off);
        public void Light4Purple7_On() => _light4_purple7.StateMachine.SendEvent(States.On);
        public void Light4Purple8_Off() => _light4_purple8.StateMachine.SendEvent(States.Off);
        public void Light4Purple8_On() => _light4_purple8.StateMachine.SendEvent(States.On);
        public void Light4Purple9_Off() => _light4_purple9.StateMachine.SendEvent(States.Off);
        public void Light4Purple9_On() => _light4_purple9.StateMachine.SendEvent(States.On);
        public void Light4Purple10_Off() => _light4_purple10.StateMachine.SendEvent(States.Off);
        public void Light4Purple10_On() => _light4_purple10.StateMachine.SendEvent(States.On);
        public void Light4Purple11_Off() => _light4_purple11.StateMachine.SendEvent(States.Off);
        public void Light4Purple11_On() => _light4_purple11.StateMachine.SendEvent(States.On);
        public void Light4Purple12_Off() => _light4_purple12.StateMachine.SendEvent(States.Off);
        public void Light4Purple12_On() => _light4_purple12.StateMachine.SendEvent(States.On);
        public void Light4Purple13_Off() => _light4_purple13.StateMachine.SendEvent(States.Off);
        public void Light4Purple13_On() => _light4_purple13.StateMachine.SendEvent(States.On);
        public void Light4Purple14_Off() => _light4_purple14.StateMachine.SendEvent(States.Off);
        public void Light4Purple14_On() => _light4_purple14.StateMachine.SendEvent(States.On);
        public void Light4Purple15_Off() => _light4_purple15.StateMachine.SendEvent(States.Off);
        public void Light4Purple15_On() => _light4_purple15.StateMachine.SendEvent(States.On);
        public void Light4Purple16_Off() => _light4_purple16.StateMachine.SendEvent(States.Off);
        public void Light4Purple16_On() => _light4_purple16.StateMachine.SendEvent(States.On);
        public void Light4Purple17_Off() => _light4_purple17.StateMachine.SendEvent(States.Off);
        public void Light4Purple17_On() => _light4_purple17.StateMachine.SendEvent(States.On);
        public void Light4Purple18_Off() => _light4_purple18.StateMachine.SendEvent(States.Off);
        public void Light4Purple18_On() => _light4_purple18.StateMachine.SendEvent(States.On);
        public void Light4Purple19_Off() => _light4_purple19.StateMachine.SendEvent(States.Off);
        public void Light4Purple19_On() => _light4_purple19.StateMachine.SendEvent(States.On);
        public void Light4Purple20_Off() => _light4_purple20.StateMachine.SendEvent(States.Off);
        public void Light4Purple20_On() => _light4_purple20.StateMachine.SendEvent(States.On);
        public void Light4Purple21_Off() => _light4_purple21.StateMachine.SendEvent(States.Off);
        public void Light4Purple21_On() => _light4_purple21.StateMachine.SendEvent(States.On);
        public void Light4Purple22_Off() => _light4_purple22.StateMachine.SendEvent(States.Off);
        public void Light4Purple22_On() => _light4_purple22.StateMachine.SendEvent(States.On);
        public void Light4Purple23_Off() => _light4_purple23.StateMachine.SendEvent(States.Off);
        public void Light4Purple23_On() => _light4_purple23.StateMachine.SendEvent(States.On);
        /// <summary>
        /// Arrow states for the stages of a spin. Which one to send and when is up to the caller;
        /// nothing here links them to the wheel's rotation.
        /// </summary>
        public void Arrow_Static() => _arrow.StateMachine.SendEvent(States.Static);
        public void Arrow_HighSpeed() => _arrow.StateMachine.SendEvent(States.HighSpeed);
        public void Arrow_MiddleSpeed() => _arrow.StateMachine.SendEvent(States.MiddleSpeed);
        public void Arrow_Finish() => _arrow.StateMachine.SendEvent(States.Finish);
        public void SpinBtn_Up() => _spinBtn.StateMachine.SendEvent(States.Up);
        /// <summary>
        /// The only way in this class to stop clicks from the spin button. SpinBtn_Up is its
        /// counterpart.
        /// </summary>
        public void SpinBtn_Disable() => _spinBtn.StateMachine.SendEvent(States.Disable);
        /// <summary>
        /// Also the first step of DisplayWinAnimations.
        /// </summary>
        public void MeteoraGlow_Off() => _meteoraGlow.StateMachine.SendEvent(States.Off);
        /// <summary>
        /// Also the last step of DisplaySpinAnimations.
        /// </summary>
        public void MeteoraGlow_On() => _meteoraGlow.StateMachine.SendEvent(States.On);
        /// <summary>
        /// Sound nodes are also driven by their state machine, so a sound starts or stops only
        /// through these events.
        /// </summary>
        public void MainSound_SoundPlay() => _mainSound.StateMachine.SendEvent(States.SoundPlay);
        /// <summary>
        /// Stops the sound that MainSound_SoundPlay starts.
        /// </summary>
        public void MainSound_SoundStop() => _mainSound.StateMachine.SendEvent(States.SoundStop);
        /// <summary>
        /// The button sound has a stop event and a big-spin event. No generic play event is wrapped
        /// for it.
        /// </summary>
        public void ButtonSpinSound_ButtonSpinStop() => _buttonSpinSound.StateMachine.SendEvent(States.ButtonSpinStop);
        public void ButtonSpinSound_ButtonBigSpin() => _buttonSpinSound.StateMachine.SendEvent(States.ButtonBigSpin);
        /// <summary>
        /// Three single-spin events are wrapped: stop, big and last.
        /// </summary>
        public void SingleSpinSound_SingleSpinStop() => _singleSpinSound.StateMachine.SendEvent(States.SingleSpinStop);
        public void SingleSpinSound_SingleSpinBig() => _singleSpinSound.StateMachine.SendEvent(States.SingleSpinBig);
        public void SingleSpinSound_SingleSpinLast() => _singleSpinSound.StateMachine.SendEvent(States.SingleSpinLast);
        /// <summary>
        /// The win sound pairs WheelWinPlay with WheelWinStop.
        /// </summary>
        public void WheelWinSound_WheelWinStop() => _wheelWinSound.StateMachine.SendEvent(States.WheelWinStop);
        public void WheelWinSound_WheelWinPlay() => _wheelWinSound.StateMachine.SendEvent(States.WheelWinPlay);
		
		#endregion
	
		#region Node Initialization
		
		/// <summary>
		/// Resolves every node by id. Each lookup searches inside an already resolved parent, so
		/// the order matters: _bg and _wheel first, then _backGlow, _sectors, _frame and _nails,
		/// then their children, and the per-sector children last. Moving a child lookup above its
		/// parent dereferences a null field.
		/// </summary>
		protected override void InitializeComponents()
		{
			// The two top-level nodes are searched from the whole scene object; everything else is
			// scoped to them.
			_bg = _sceneObject.FindById<Monosyne.Scene.V3.Layout.BoundsLayoutElementNode>("bg");
			// The second of the two scene-wide lookups. _backGlow, _sectors, _frame and the other
			// wheel parts below all search inside it.
			_wheel = _sceneObject.FindById<Monosyne.Scene.V3.Layout.BoundsLayoutElementNode>("wheel");
			// Scoped to _bg because its id "bg" is the same as its parent's id.
			_bgbg = _bg.FindById<Monosyne.Scene.V3.ControlNode>("bg");
			// Resolved before _backGlowStates, which is found inside it further down.
			_backGlow = _wheel.FindById<Monosyne.Scene.V3.ControlNode>("backGlow");
			// Must be assigned before the wedge, sector and nails lookups, which all search inside
			// it.
			_sectors = _wheel.FindById<Monosyne.Scene.V3.ContainerNode>("sectors");
			_outerDim = _wheel.FindById<Monosyne.Scene.V3.ControlNode>("outerDim");
			// Must be assigned before the light and arrow lookups, which all search inside it.
			_frame = _wheel.FindById<Monosyne.Scene.V3.ControlNode>("frame");
			// Resolved here so that OnInitialize can attach its Clicked handler to a node that
			// already exists.
			_spinBtn = _wheel.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("spinBtn");
			_meteoraGlow = _wheel.FindById<Monosyne.Scene.V3.ControlNode>("meteoraGlow");
			// The four sound nodes are found inside _wheel, like the visual parts.
			_mainSound = _wheel.FindById<Monosyne.Scene.V3.ControlNode>("mainSound");
			_buttonSpinSound = _wheel.FindById<Monosyne.Scene.V3.ControlNode>("buttonSpinSound");
			_singleSpinSound = _wheel.FindById<Monosyne.Scene.V3.ControlNode>("singleSpinSound");
			_wheelWinSound = _wheel.FindById<Monosyne.Scene.V3.ControlNode>("wheelWinSound");
			// Found inside _backGlow, so _backGlow must already be assigned.
			_backGlowStates = _backGlow.FindById<Monosyne.Scene.V3.ControlNode>("backGlowStates");
			// Wedge lookups keep the field order 6, 8, 10, 4, 2, 1, 3, 5, 7, 9. That order is
			// harmless, because OnInitialize builds Wedges in numeric order.
			_wedge6 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("wedge6");
			_wedge8 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("wedge8");
			_wedge10 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("wedge10");
			_wedge4 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("wedge4");
			_wedge2 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("wedge2");
			_wedge1 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("wedge1");
			_wedge3 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("wedge3");
			_wedge5 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("wedge5");
			_wedge7 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("wedge7");
			_wedge9 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("wedge9");
			// Each sector is resolved here, before the per-sector children at the end that search
			// inside it.
			_sector1 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("sector1");
			_sector2 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("sector2");
			_sector3 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("sector3");
			_sector4 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("sector4");
			_sector5 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("sector5");
			_sector6 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("sector6");
			_sector7 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("sector7");
			_sector8 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("sector8");
			_sector9 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("sector9");
			_sector10 = _sectors.FindById<Monosyne.Scene.V3.ControlNode>("sector10");
			// Must be assigned before the nail lookups further down, which search inside it.
			_nails = _sectors.FindById<Monosyne.Scene.V3.ContainerNode>("nails");
			// Ring 1 light ids begin with "light_". Every light in all four rings is searched
			// inside _frame.
			_light_white3 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_white3");
			_light_white2 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_white2");
			_light_white6 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_white6");
			_light_white7 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_white7");
			_light_white5 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_white5");
			_light_white4 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_white4");
			_light_white8 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_white8");
			_light_white9 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_white9");
			_light_white10 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_white10");
			_light_white1 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_white1");
			_light_purple24 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple24");
			_light_purple1 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple1");
			_light_purple2 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple2");
			_light_purple3 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple3");
			_light_purple4 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple4");
			_light_purple5 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple5");
			_light_purple6 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple6");
			_light_purple7 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple7");
			_light_purple8 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple8");
			_light_purple9 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple9");
			_light_purple10 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple10");
			_light_purple11 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple11");
			_light_purple12 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple12");
			_light_purple13 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple13");
			_light_purple14 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple14");
			_light_purple15 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple15");
			_light_purple16 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple16");
			_light_purple17 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple17");
			_light_purple18 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple18");
			_light_purple19 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple19");
			_light_purple20 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple20");
			_light_purple21 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple21");
			_light_purple22 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple22");
			_light_purple23 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light_purple23");
			// Ring 2 lookups, ids beginning with "light2_".
			_light2_white3 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_white3");
			_light2_white2 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_white2");
			_light2_white6 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_white6");
			_light2_white7 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_white7");
			_light2_white5 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_white5");
			_light2_white4 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_white4");
			_light2_white8 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_white8");
			_light2_white9 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_white9");
			_light2_white10 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_white10");
			_light2_white1 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_white1");
			_light2_purple24 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple24");
			_light2_purple1 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple1");
			_light2_purple2 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple2");
			_light2_purple3 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple3");
			_light2_purple4 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple4");
			_light2_purple5 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple5");
			_light2_purple6 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple6");
			_light2_purple7 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple7");
			_light2_purple8 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple8");
			_light2_purple9 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple9");
			_light2_purple10 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple10");
			_light2_purple11 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple11");
			_light2_purple12 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple12");
			_light2_purple13 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple13");
			_light2_purple14 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple14");
			_light2_purple15 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple15");
			_light2_purple16 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple16");
			_light2_purple17 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple17");
			_light2_purple18 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple18");
			_light2_purple19 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple19");
			_light2_purple20 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple20");
			_light2_purple21 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple21");
			_light2_purple22 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple22");
			_light2_purple23 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light2_purple23");
			// Ring 3 lookups, ids beginning with "light3_".
			_light3_white3 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_white3");
			_light3_white2 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_white2");
			_light3_white6 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_white6");
			_light3_white7 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_white7");
			_light3_white5 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_white5");
			_light3_white4 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_white4");
			_light3_white8 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_white8");
			_light3_white9 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_white9");
			_light3_white10 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_white10");
			_light3_white1 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_white1");
			_light3_purple24 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple24");
			_light3_purple1 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple1");
			_light3_purple2 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple2");
			_light3_purple3 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple3");
			_light3_purple4 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple4");
			_light3_purple5 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple5");
			_light3_purple6 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple6");
			_light3_purple7 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple7");
			_light3_purple8 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple8");
			_light3_purple9 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple9");
			_light3_purple10 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple10");
			_light3_purple11 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple11");
			_light3_purple12 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple12");
			_light3_purple13 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple13");
			_light3_purple14 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple14");
			_light3_purple15 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple15");
			_light3_purple16 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple16");
			_light3_purple17 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple17");
			_light3_purple18 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple18");
			_light3_purple19 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple19");
			_light3_purple20 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple20");
			_light3_purple21 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple21");
			_light3_purple22 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple22");
			_light3_purple23 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light3_purple23");
			// Ring 4 lookups, ids beginning with "light4_".
			_light4_white3 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_white3");
			_light4_white2 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_white2");
			_light4_white6 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_white6");
			_light4_white7 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_white7");
			_light4_white5 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_white5");
			_light4_white4 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_white4");
			_light4_white8 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_white8");
			_light4_white9 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_white9");
			_light4_white10 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_white10");
			_light4_white1 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_white1");
			_light4_purple24 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple24");
			_light4_purple1 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple1");
			_light4_purple2 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple2");
			_light4_purple3 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple3");
			_light4_purple4 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple4");
			_light4_purple5 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple5");
			_light4_purple6 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple6");
			_light4_purple7 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple7");
			_light4_purple8 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple8");
			_light4_purple9 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple9");
			_light4_purple10 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple10");
			_light4_purple11 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple11");
			_light4_purple12 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple12");
			_light4_purple13 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple13");
			_light4_purple14 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple14");
			_light4_purple15 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple15");
			_light4_purple16 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple16");
			_light4_purple17 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple17");
			_light4_purple18 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple18");
			_light4_purple19 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple19");
			_light4_purple20 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple20");
			_light4_purple21 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple21");
			_light4_purple22 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple22");
			_light4_purple23 = _frame.FindById<Monosyne.Scene.V3.ControlNode>("light4_purple23");
			// Found inside _frame like the lights.
			_arrow = _frame.FindById<Monosyne.Scene.V3.ControlNode>("arrow");
			// Found inside _nails, which is resolved among the _sectors lookups above.
			_nail_6 = _nails.FindById<Monosyne.Scene.V3.SpriteNode>("nail_6");
			_nail_1 = _nails.FindById<Monosyne.Scene.V3.SpriteNode>("nail_1");
			_nail_7 = _nails.FindById<Monosyne.Scene.V3.SpriteNode>("nail_7");
			_nail_2 = _nails.FindById<Monosyne.Scene.V3.SpriteNode>("nail_2");
			_nail_8 = _nails.FindById<Monosyne.Scene.V3.SpriteNode>("nail_8");
			_nail_3 = _nails.FindById<Monosyne.Scene.V3.SpriteNode>("nail_3");
			_nail_9 = _nails.FindById<Monosyne.Scene.V3.SpriteNode>("nail_9");
			_nail_4 = _nails.FindById<Monosyne.Scene.V3.SpriteNode>("nail_4");
			_nail_10 = _nails.FindById<Monosyne.Scene.V3.SpriteNode>("nail_10");
			_nail_5 = _nails.FindById<Monosyne.Scene.V3.SpriteNode>("nail_5");
			// The id "coinsTxt" repeats in every sector, so each lookup must search its own sector
			// node. Searching from _sectors or the scene root could return the wrong sector's
			// text.
			_sector1coinsTxt = _sector1.FindById<Monosyne.Scene.V3.MultilineBitmapTextNode>("coinsTxt");
			_sector2coinsTxt = _sector2.FindById<Monosyne.Scene.V3.MultilineBitmapTextNode>("coinsTxt");
			_sector3coinsTxt = _sector3.FindById<Monosyne.Scene.V3.MultilineBitmapTextNode>("coinsTxt");
			_sector4coinsTxt = _sector4.FindById<Monosyne.Scene.V3.MultilineBitmapTextNode>("coinsTxt");
			_sector5coinsTxt = _sector5.FindById<Monosyne.Scene.V3.MultilineBitmapTextNode>("coinsTxt");
			_sector6coinsTxt = _sector6.FindById<Monosyne.Scene.V3.MultilineBitmapTextNode>("coinsTxt");
			_sector7coinsTxt = _sector7.FindById<Monosyne.Scene.V3.MultilineBitmapTextNode>("coinsTxt");
			_sector8coinsTxt = _sector8.FindById<Monosyne.Scene.V3.MultilineBitmapTextNode>("coinsTxt");
			_sector9coinsTxt = _sector9.FindById<Monosyne.Scene.V3.MultilineBitmapTextNode>("coinsTxt");
			_sector10coinsTxt = _sector10.FindById<Monosyne.Scene.V3.MultilineBitmapTextNode>("coinsTxt");
			// Each chest placeholder is searched inside its own sector, for the same reason as
			// coinsTxt: the id repeats in every sector.
			_sector1chestPlaceholder = _sector1.FindById<Monosyne.Scene.V3.ContainerNode>("chestPlaceholder");
			_sector2chestPlaceholder = _sector2.FindById<Monosyne.Scene.V3.ContainerNode>("chestPlaceholder");
			_sector3chestPlaceholder = _sector3.FindById<Monosyne.Scene.V3.ContainerNode>("chestPlaceholder");
			_sector4chestPlaceholder = _sector4.FindById<Monosyne.Scene.V3.ContainerNode>("chestPlaceholder");
			_sector5chestPlaceholder = _sector5.FindById<Monosyne.Scene.V3.ContainerNode>("chestPlaceholder");
			_sector6chestPlaceholder = _sector6.FindById<Monosyne.Scene.V3.ContainerNode>("chestPlaceholder");
			_sector7chestPlaceholder = _sector7.FindById<Monosyne.Scene.V3.ContainerNode>("chestPlaceholder");
			_sector8chestPlaceholder = _sector8.FindById<Monosyne.Scene.V3.ContainerNode>("chestPlaceholder");
			_sector9chestPlaceholder = _sector9.FindById<Monosyne.Scene.V3.ContainerNode>("chestPlaceholder");
			_sector10chestPlaceholder = _sector10.FindById<Monosyne.Scene.V3.ContainerNode>("chestPlaceholder");
			// The reward placeholders follow the same per-sector scoping.
			_sector1rewardPlaceholder = _sector1.FindById<Monosyne.Scene.V3.ContainerNode>("rewardPlaceholder");
			_sector2rewardPlaceholder = _sector2.FindById<Monosyne.Scene.V3.ContainerNode>("rewardPlaceholder");
			_sector3rewardPlaceholder = _sector3.FindById<Monosyne.Scene.V3.ContainerNode>("rewardPlaceholder");
			_sector4rewardPlaceholder = _sector4.FindById<Monosyne.Scene.V3.ContainerNode>("rewardPlaceholder");
			_sector5rewardPlaceholder = _sector5.FindById<Monosyne.Scene.V3.ContainerNode>("rewardPlaceholder");
			_sector6rewardPlaceholder = _sector6.FindById<Monosyne.Scene.V3.ContainerNode>("rewardPlaceholder");
			_sector7rewardPlaceholder = _sector7.FindById<Monosyne.Scene.V3.ContainerNode>("rewardPlaceholder");
			_sector8rewardPlaceholder = _sector8.FindById<Monosyne.Scene.V3.ContainerNode>("rewardPlaceholder");
			_sector9rewardPlaceholder = _sector9.FindById<Monosyne.Scene.V3.ContainerNode>("rewardPlaceholder");
			_sector10rewardPlaceholder = _sector10.FindById<Monosyne.Scene.V3.ContainerNode>("rewardPlaceholder");
			// The craft placeholders follow the same per-sector scoping. They feed
			// CraftPlaceholders in OnInitialize.
			_sector1craftPlaceholder = _sector1.FindById<Monosyne.Scene.V3.ContainerNode>("craftPlaceholder");
			_sector2craftPlaceholder = _sector2.FindById<Monosyne.Scene.V3.ContainerNode>("craftPlaceholder");
			_sector3craftPlaceholder = _sector3.FindById<Monosyne.Scene.V3.ContainerNode>("craftPlaceholder");
			_sector4craftPlaceholder = _sector4.FindById<Monosyne.Scene.V3.ContainerNode>("craftPlaceholder");
			_sector5craftPlaceholder = _sector5.FindById<Monosyne.Scene.V3.ContainerNode>("craftPlaceholder");
			_sector6craftPlaceholder = _sector6.FindById<Monosyne.Scene.V3.ContainerNode>("craftPlaceholder");
			_sector7craftPlaceholder = _sector7.FindById<Monosyne.Scene.V3.ContainerNode>("craftPlaceholder");
			_sector8craftPlaceholder = _sector8.FindById<Monosyne.Scene.V3.ContainerNode>("craftPlaceholder");
			_sector9craftPlaceholder = _sector9.FindById<Monosyne.Scene.V3.ContainerNode>("craftPlaceholder");
			_sector10craftPlaceholder = _sector10.FindById<Monosyne.Scene.V3.ContainerNode>("craftPlaceholder");

			// The base call comes after all fields are assigned, so anything the base does
			// afterwards already sees these nodes.
			base.InitializeComponents();
		}
		
		#endregion
	}
}
