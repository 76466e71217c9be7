/*
 * Drives the dragon wild-reel feature and the stop, line and scatter animations around it.
 * Slot235WildReelComponent finds the reels whose visible symbols are all wild. From them it
 * computes an extra delay for reel 0 and builds a dragon sequence that flies over those reels in
 * random order. DragonReelsController turns scene state-machine events into interval actions, and
 * it raises FireOnReel when the fire node emits a per-reel event. The component shows an indicator
 * only for the reel the dragon is currently targeting. The three animation components build
 * Slot235SlotStopAction with that delay and a prolonged flag. The line actions play indicator wins
 * on wild reels in place of icon animations.
 */
namespace TelmeRia.Slot.Slot.Slot235.Animations {
	using TelmeRia.Core.Lines;
	using TelmeRia.Core.ReelsSceneObjects;
	using TelmeRia.Slot.Actions.Lines;
	using TelmeRia.Slot.Actions.Lines.Animations;
	using TelmeRia.Slot.Actions.Stop;
	using TelmeRia.Slot.Components;
	using TelmeRia.Slot.Events.ReelsEvents;
	using Monosyne.Actions;
	using Monosyne.Actions.Interval;
	using Monosyne.Ext;
	using Monosyne.Scene.V2;
	using Monosyne.Scene.V3;
	using ReelsEngine.V2ToV3Migration;
	using Slots.Common;
	using Slots.Common.API.Model.Machine;
	using Slots.Common.Enums;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using static TelmeRia.Shared.Utils;

	using AnimationLinesDataItem = TelmeRia.Core.BaseGame.AnimationLinesDataItem;
	using ISoundPlayerWrapper = ReelsEngine.V2ToV3Migration.ISoundPlayerWrapper;
	using Random = System.Random;
	using Monosyne.Components;

	#region DragonReelsController
	/// <summary>
	/// Resolves its nodes once in the constructor; a reel argument indexes the lists found by
	/// pattern, so it must lie within those lists.
	/// </summary>
	internal class DragonReelsController {
		readonly IList<AbstractNode> _wildIndicators;
		readonly IList<AbstractNode> _mageIndicators;

		readonly AbstractNode _shadow;
		readonly AbstractNode _flame;
		readonly ControlNode _fire;

		readonly int _reelCount;
		readonly int _spinDelay;

		public event Action<int> FireOnReel;

		public DragonReelsController(GameComponent scene, int reelCount, int spinDelay) {
			_reelCount = reelCount;
			_spinDelay = spinDelay;
			var dragon = scene.FindById<AbstractNode>("dragon");

			_shadow = dragon.FindById<AbstractNode>("shadow");
			_flame = dragon.FindById<AbstractNode>("flame");
			_fire = dragon.FindById<ControlNode>("fire");
			_wildIndicators = scene.FindAllByPattern<AbstractNode>("dragon_reel_{0}");
			_mageIndicators = scene.FindAllByPattern<AbstractNode>("wild_reel_{0}");

			Subscribe(_fire);
		}

		/// <summary>
		/// Adds one filter per reel, for events named reel_0 up to reel_{count-1}; copying i into
		/// reel makes each lambda report its own index instead of the loop's final value.
		/// </summary>
		void Subscribe(ControlNode source) {
			for (var i = 0; i < _reelCount; i++) {
				var reel = i;
				var filter = new EventFilterByEventName($"reel_{i}", () => {
					FireOnReel?.Invoke(reel);
				});
				source.EventFilters.Add(filter);
			}
		}

		public AbstractIntervalAction GetDragonAppearAction() {
			return _shadow.PostStateMachineEventAndWait("show");
		}

		public AbstractIntervalAction GetDragonFlyAction(int direction) {
			// Any direction that is not positive, including 0, flies left.
			var directionString = (direction > 0 ? "right" : "left");
			return _fire.PostStateMachineEventAndWait(directionString);
		}

		/// <summary>
		/// Waits _spinDelay milliseconds before showing the flame; the component passes
		/// BeforeReelInFlamesDelay here.
		/// </summary>
		public AbstractIntervalAction GetFlameRiseAction() {
			return new SequenceInterval(
				new EmptyIntervalAction(_spinDelay),
				_flame.PostStateMachineEventAndWait("show")
			);
		}

		/// <summary>
		/// Posts all three resets at once without waiting: shadow and fire go back to default and
		/// the flame hides.
		/// </summary>
		public AbstractIntervalAction GetCalmDragonAction() {
			return new FuncIntervalAction(() => {
				_shadow.PostStateMachineEvent("default");
				_fire.PostStateMachineEvent("default");
				_flame.PostStateMachineEvent("hide");
			});
		}

		/// <summary>
		/// The mage flag picks the wild_reel_ indicators instead of the dragon_reel_ ones.
		/// </summary>
		public AbstractIntervalAction GetWildReelWinAction(int reel, bool mage = false) {
			return mage ? _mageIndicators[reel].PostStateMachineEventAndWait("win") :
				_wildIndicators[reel].PostStateMachineEventAndWait("win");
		}

		public void ShowWildReel(int reel) {
			_wildIndicators[reel].PostStateMachineEvent("show");
		}

		public void HideWildReel(int reel) {
			_wildIndicators[reel].PostStateMachineEvent("default");
		}
	}
	#endregion

	#region Animation components

	#region RegularAnimationComponent
	internal class Slot235RegularSpinAnimationComponent : RegularSpinAnimationComponent {
		readonly ISpinAnimationsHelper _helper;
		readonly Slot235Config _config;
		ISoundPlayerWrapper _sound;

		public Slot235RegularSpinAnimationComponent(ISpinAnimationsHelper helper, Slot235Config config) {
			_helper = helper;
			_config = config;
		}
		/// <summary>
		/// The anticipation sound is looked up here and handed to every stop action, so Initialize
		/// must run before any stop is built.
		/// </summary>
		public override void Initialize() {
			base.Initialize();

			_sound = MachineEnvironment.SoundsScene
					.FindById<AbstractNode>("anticipationSpeedUp").GetSound().ToSoundWrapper();
		}

		protected override AbstractIntervalAction CreateSlotStopAction(Core.ReelNetAPI.SpinResponse response) {
			var spinDelay = _helper.GetSpinDelay(response);
			// Any hunter icon on the visible reels makes the stop prolonged, so reel 4 waits the
			// configured ProlongedSpinDelay.
			var isProlonged =
				response.ViewReels.Find(Slot235Constants.HunterIcons.Values.ToList()).Any();

			var spinStop = new Slot235SlotStopAction(
				MachineEnvironment.ReelEngine,
				response.ViewReels,
				GetRegularSpinConfig(),
				MachineEnvironment.GameConfig.AnticipationConfig,
				GetRegularSoundModel(),
				null,
				spinDelay,
				isProlonged,
				_sound,
				_config.ProlongedSpinDelay
			);

			// spinDelay is positive only when a wild reel exists, so the dragon plays alongside
			// the stop while reel 0 waits out that delay.
			if (spinDelay > 0) {
				return new ParallelInterval(
					spinStop,
					_helper.GetDragonAnimation(response)
				);
			}

			return spinStop;
		}

		/// <summary>
		/// Swaps in the Slot235 line action so that wins on wild reels animate their indicators.
		/// </summary>
		protected override AbstractIntervalAction CreateLineAnimation(Core.ReelNetAPI.SpinResponse response, Core.Sounds.IReelSoundModel soundModelFactory) =>
			new Slot235RegularSpinLineAction(
				MachineEnvironment.ReelEngine,
				response.ViewReels,
				response.WinLines,
				MachineEnvironment.LineModel,
				MachineEnvironment.LineRenderObject,
				GetRegularSpinConfig(),
				DefaultSlotStates.Repeated,
				_wildsIconsIndexes,
				_bonusIconsIndexes,
				_scatterIconsIndexes,
				soundModelFactory.GetWinSound(),
				_helper
			);
	}
	#endregion //RegularAnimationComponent

	#region RegularSpinLineAction
	/// <summary>
	/// Builds Slot235 blink actions per line; only the sound variant receives the wild icon
	/// indexes.
	/// </summary>
	internal class Slot235RegularSpinLineAction : RegularSpinLineAction {
		readonly ISpinAnimationsHelper _helper;

		public Slot235RegularSpinLineAction(Core.ReelEngine engine, List<List<int>> viewReels, IEnumerable<Core.ReelNetAPI.Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, Core.BaseGame.Config.ISpinConfig config, string animation, List<int> wildIndexes, List<int> bonusIndexes, List<int> scatterIndexes, ISoundPlayerWrapper sound, ISpinAnimationsHelper helper) :
				base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, wildIndexes, bonusIndexes, scatterIndexes, sound) =>
			_helper = helper;

		protected override AbstractIntervalAction GetSingleLineWithoutSoundAction(Core.ReelNetAPI.Line line) =>
			new Slot235SingleLineBlinkAction(
				Engine, WinLines, LineModel, LineRenderer, Config, Animation, GetAnimationItem(line), _helper
			);

		protected override AbstractIntervalAction GetSingleLineWithSoundAction(Core.ReelNetAPI.Line line) =>
			new Slot235SingleLineSoundBlinkAction(
				Engine, WinLines, LineModel, LineRenderer, Config, Animation, GetAnimationItem(line), _helper, _wildIndexes
			);
	}
	#endregion //RegularSpinLineAction

	#region RespinAnimationComponent
	internal class Slot235RespinAnimationComponent : RespinFreeSpinAnimationComponent {
		readonly ISpinAnimationsHelper _helper;
		readonly Slot235Config _config;
		ISoundPlayerWrapper _sound;

		public Slot235RespinAnimationComponent(ISpinAnimationsHelper helper, Slot235Config config) {
			_helper = helper;
			_config = config;
		}

		public override void Initialize() {
			base.Initialize();

			_sound = MachineEnvironment.SoundsScene
				.FindById<AbstractNode>("anticipationSpeedUp").GetSound().ToSoundWrapper();
		}

		protected override AbstractIntervalAction CreateSlotStopAction(Core.ReelNetAPI.SpinResponse response, Core.BaseGame.Config.ISpinConfig spinConfig, Core.Sounds.IReelSoundModel soundModel) {
			var spinDelay = _helper.GetSpinDelay(response);
			var dynamicIcon = response.GetDynamicIcon();
			// True when the previous response was already a respin.
			var secondReSpin = PreviousResponse.ReSpinCount > 0;
			// A dynamic icon above MiddleMonsterId always prolongs the stop, while hunter icons
			// prolong it only when the previous response was not a respin.
			var isProlonged = (dynamicIcon != null && dynamicIcon.id > _config.MiddleMonsterId) ||
				(!secondReSpin && response.ViewReels.Find(Slot235Constants.HunterIcons.Values.ToList()).Any());

			var anticipationConfig = MachineEnvironment.GameConfig.AnticipationConfig;

			return new Slot235SlotStopAction(
				MachineEnvironment.ReelEngine,
				response.ViewReels,
				spinConfig,
				anticipationConfig,
				soundModel,
				null,
				spinDelay,
				isProlonged,
				_sound,
				_config.ProlongedSpinDelay
			);
		}

		/// <summary>
		/// Plays the mage win on the first wild reel alongside the base line animation; with no
		/// wild reel the helper returns an empty action.
		/// </summary>
		protected override AbstractIntervalAction BuildFreeSpinLineAction(Core.ReelNetAPI.SpinResponse response, Core.BaseGame.Config.ISpinConfig spinConfig) {
			var lineAction = base.BuildFreeSpinLineAction(response, spinConfig);
			var mageAction = _helper.GetMageAnimation(response);
			return new ParallelInterval(lineAction, mageAction);
		}
	}
	#endregion //RespinAnimationComponent

	#region ScatterAnimationComponent
	internal class Slot235ScatterAnimationComponent : ScatterAnimationComponent {
		readonly ISpinAnimationsHelper _helper;
		readonly Slot235Config _config;
		ISoundPlayerWrapper _sound;

		public Slot235ScatterAnimationComponent(ISpinAnimationsHelper helper, Slot235Config config) {
			_helper = helper;
			_config = config;
		}

		public override void Initialize() {
			base.Initialize();

			_sound = MachineEnvironment.SoundsScene
						.FindById<AbstractNode>("anticipationSpeedUp").GetSound().ToSoundWrapper();
		}

		protected override AbstractIntervalAction CreateSlotStopAction(Core.ReelNetAPI.SpinResponse response) {
			var spinDelay = _helper.GetSpinDelay(response);
			var dynamicIcon = response.GetDynamicIcon();
			var anticipationConfig = MachineEnvironment.GameConfig.AnticipationConfig;
			// Unlike the respin case, hunter icons here prolong the stop without regard to the
			// previous response.
			var isProlonged = (dynamicIcon != null && dynamicIcon.id > _config.MiddleMonsterId) 
				|| response.ViewReels.Find(Slot235Constants.HunterIcons.Values.ToList()).Any();

			return new Slot235SlotStopAction(
				MachineEnvironment.ReelEngine,
				response.ViewReels,
				GetRegularSpinConfig(),
				anticipationConfig,
				GetRegularSoundModel(),
				null,
				spinDelay,
				isProlonged,
				_sound,
				_config.ProlongedSpinDelay
			);
		}

		/// <summary>
		/// Adds the mage win in parallel, as the respin component does for its free-spin lines.
		/// </summary>
		protected override AbstractIntervalAction BuildScatterLineAnimation(Core.ReelNetAPI.SpinResponse response) {
			var lineAction = base.BuildScatterLineAnimation(response);
			var mageAction = _helper.GetMageAnimation(response);
			return new ParallelInterval(lineAction, mageAction);
		}
	}
	#endregion //ScatterAnimationComponent

	#region SingleLineBlinkAction
	/// <summary>
	/// Wild reels are read from the helper's current response once, at construction, and are not
	/// refreshed afterwards.
	/// </summary>
	internal class Slot235SingleLineBlinkAction : SingleLineBlinkAction {
		readonly ISpinAnimationsHelper _helper;

		readonly IList<int> _wildReels;

		public Slot235SingleLineBlinkAction(Core.IReelEngine engine, IEnumerable<Core.ReelNetAPI.Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, Core.BaseGame.Config.ISpinConfig config, string animation, AnimationLinesDataItem animationData, ISpinAnimationsHelper helper, string singleAnimName = null) :
				base(engine, winLines, lineModel, lineRenderer, config, animation, animationData, singleAnimName) {
			_helper = helper;
			_wildReels = _helper.GetWildReels();
		}

		protected override AbstractIntervalAction StartAnimationOnIcon(int reelIndex, int lineIndex) {
			// Icons on a fully wild reel play the dragon indicator win instead of their own icon
			// animation.
			if (_wildReels.Contains(reelIndex)) {
				return _helper.GetWildReelWinAction(reelIndex);
			}

			return base.StartAnimationOnIcon(reelIndex, lineIndex);
		}
	}
	#endregion //SingleLineBlinkAction

	#region SingleLineSoundBlinkAction
	/// <summary>
	/// Passes wildIcons and a null argument to the base constructor in a different parameter order
	/// than the plain blink action.
	/// </summary>
	internal class Slot235SingleLineSoundBlinkAction : SingleLineSoundBlinkAction {
		readonly ISpinAnimationsHelper _helper;

		readonly IList<int> _wildReels;

		public Slot235SingleLineSoundBlinkAction(Core.IReelEngine engine, IEnumerable<Core.ReelNetAPI.Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, Core.BaseGame.Config.ISpinConfig config, string animation, AnimationLinesDataItem animationData, ISpinAnimationsHelper helper, IEnumerable<int> wildIcons, string singleAnimName = null) :
				base(engine, winLines, animationData,
				wildIcons, null, lineModel, lineRenderer, config, animation, singleAnimName) {
			_helper = helper;
			_wildReels = _helper.GetWildReels();
		}

		protected override AbstractIntervalAction StartAnimationOnIcon(int reelIndex, int lineIndex) {
			if (_wildReels.Contains(reelIndex)) {
				return _helper.GetWildReelWinAction(reelIndex);
			}

			return base.StartAnimationOnIcon(reelIndex, lineIndex);
		}
	}
	#endregion //SingleLineSoundBlinkAction

	#region SlotStopAction
	/// <summary>
	/// Per-reel stop timing: reel 0 can wait for the dragon, and on prolonged spins a sound plays
	/// after reel 3 and reel 4 waits longer.
	/// </summary>
	internal class Slot235SlotStopAction : SlotStopAction {
		readonly int _spinDelay;
		readonly int _extraDelay;
		readonly bool _isProlonged;

		readonly ISoundPlayerWrapper _sound;

		internal Slot235SlotStopAction(Core.ReelEngine engine, List<List<int>> viewReels, Core.BaseGame.Config.ISpinConfig spinConfig, Core.BaseGame.Config.IAnticipationConfig anticipationConfig, Core.Sounds.IReelSoundModel sounds, Core.AnimationActivators.IReelAnimationActivator anticipatorActivator, int spinDelay, bool isProlonged, ISoundPlayerWrapper sound, int extraDelay) :
				base(engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator) {
			_sound = sound;
			_spinDelay = spinDelay;
			_extraDelay = extraDelay;
			_isProlonged = isProlonged;
		}

		/// <summary>
		/// Example: spinDelay 2000, prolonged, SpinStopDelay 300 gives reel 0 2000, reels 1–3 300
		/// and reel 4 _extraDelay; with spinDelay 0, reel 0 uses 300.
		/// </summary>
		protected override int GetDelay(int reel) {
			var defaultDelay = SpinConfig.SpinStopDelay;

			if (_spinDelay > 0 && reel == 0)
				return _spinDelay;
			if (reel == 4 && _isProlonged)
				return _extraDelay;

			return defaultDelay;
		}

		protected override AbstractIntervalAction CreateReelStopAction(int reel, ReelStopParams parameters) {
			var action = base.CreateReelStopAction(reel, parameters);

			// Plays the speed-up sound right after reel 3 stops, ahead of reel 4's longer
			// prolonged delay.
			if (reel == 3 && _isProlonged) {
				return new SequenceInterval(
					action,
					new FuncIntervalAction(() => {
						_sound.Play();
					})
				);
			}

			return action;
		}
	}
	#endregion //SlotStopAction

	#endregion //Animation components

	#region WildReelsComponent
	/// <summary>
	/// Serves as the ISpinAnimationsHelper shared by the animation components and owns the
	/// DragonReelsController.
	/// </summary>
	internal class Slot235WildReelComponent : ListenerSlotComponent, ISpinAnimationsHelper, IListener<Accelerate> {
		const int WildIconId = 2;
		const int MageProgressId = 2;

		readonly Slot235Config _config;
		public int ReelCount => MachineEnvironment.ReelConfig.ReelCount;

		readonly Random _random = new Random();

		/// <summary>
		/// Marks reels whose dragon indicator was scheduled to show; Accelerate clears the marks
		/// and hides those indicators.
		/// </summary>
		bool[] _isNeedToHide;

		/// <summary>
		/// Reel the dragon is flying to right now, or -1 between flights; fire events for any other
		/// reel are ignored.
		/// </summary>
		private int _actualReel = -1;
		DragonReelsController _controller;

		public Slot235WildReelComponent(Slot235Config config) {
			_config = config;
		}

		/// <summary>
		/// Allocates the hide flags and creates the controller, so Handle and GetDragonAnimation
		/// rely on this having run.
		/// </summary>
		public override void Initialize() {
			base.Initialize();

			_isNeedToHide = new bool[ReelCount];
			_controller = new DragonReelsController(MachineEnvironment.SlotScene, 
				MachineEnvironment.ReelConfig.ReelCount, _config.BeforeReelInFlamesDelay);
			_controller.FireOnReel += FireOnReel;
		}

		public void Handle(Accelerate message) {
			if(_isNeedToHide.Any(x => x)) {
				HideWildIndicatorsIcons();
			}
		}

		void HideWildIndicatorsIcons() {
			for (var reel = 0; reel < ReelCount; reel++) {
				if(_isNeedToHide[reel]) {
					_isNeedToHide[reel] = false;
					_controller.HideWildReel(reel);
				}
			}
		}

		/// <summary>
		/// A reel counts as wild only when every visible symbol equals WildIconId; All returns true
		/// on an empty column, so such a column would also count.
		/// </summary>
		List<int> GetWildReels(Core.ReelNetAPI.SpinResponse response) {
			var result = new List<int>();
			for (var reel = 0; reel < ReelCount; reel++) {
				if (response.ViewReels[reel].All(x => x == WildIconId))
					result.Add(reel);
			}

			return result;
		}

		/// <summary>
		/// Reads CurrentResponse at call time.
		/// </summary>
		public IList<int> GetWildReels() => GetWildReels(CurrentResponse);

		/// <summary>
		/// First throws InvalidOperationException when no reel is wild.
		/// </summary>
		public int GetWildReel(Core.ReelNetAPI.SpinResponse response) => GetWildReels(response).First();

		/// <summary>
		/// Example: 2 wild reels, no respin, mage progress 0 gives DragonFlyDelay*2 +
		/// DragonComingDelay; with mage progress above 0 it gives MageDelay*2. During a respin the
		/// progress is treated as 0, so the dragon formula always applies.
		/// </summary>
		public int GetSpinDelay(Core.ReelNetAPI.SpinResponse response) {
			var count = GetWildReels(response).Count;
			if (count == 0)
				return 0;
			var mageProgress = response.ReSpinCount == 0 ? response.GetProgressValue(MageProgressId) : 0;
			return mageProgress > 0 ? 
				_config.MageDelay * count : _config.DragonFlyDelay * count + _config.DragonComingDelay;
		}

		public AbstractIntervalAction GetWildReelWinAction(int reel) =>
			_controller.GetWildReelWinAction(reel);

		/// <summary>
		/// Builds the sequence: start notice, dragon appears, one flight per wild reel with the
		/// flame rising alongside the first flight, then calm and end notice. Each flight is
		/// wrapped by setters for _actualReel.
		/// </summary>
		public AbstractIntervalAction GetDragonAnimation(Core.ReelNetAPI.SpinResponse response) {
			var reels = GetWildReels(response);
			if (reels.Count == 0) {
				return new EmptyIntervalAction(delay: 0);
			}
			var actions = new List<AbstractIntervalAction>();

			actions.Add(new FuncIntervalAction(OnDragonSpinStarted, false));
			actions.Add(_controller.GetDragonAppearAction());

			var symbol = -1;
			var isFirstFlame = false;

			// Ordering by random keys shuffles the wild reels, so flight order varies between
			// spins.
			var queue = new Queue<int>(reels.OrderBy(x => _random.Next()));
			while (queue.Count > 0) {
				var parallelActions = new List<AbstractIntervalAction>();
				if (!isFirstFlame) {
					parallelActions.Add(_controller.GetFlameRiseAction());
					isFirstFlame = true;
				}

				var reel = queue.Dequeue();
				actions.Add(new FuncIntervalAction(() => _actualReel = reel, 
					isTimeScalingEnable:true));
				parallelActions.Add(_controller.GetDragonFlyAction(symbol));
				actions.Add(new ParallelInterval(parallelActions));
				actions.Add(new FuncIntervalAction(() => _actualReel = -1,
					isTimeScalingEnable:true));
				// The hide flag is set while the sequence is built, before the flight actually
				// plays.
				_isNeedToHide[reel] = true;

				// Alternates direction, starting at -1: the first flight goes left, the second
				// right, and so on.
				symbol *= -1;
			}
			actions.Add(_controller.GetCalmDragonAction());
			actions.Add(new FuncIntervalAction(OnDragonSpinEnded, false));

			return new SequenceInterval(actions);
		}

		private void OnDragonSpinStarted() {
			MachineEnvironment.EventAggregator.SendMessage<Slot235Events.DragonSpinStarted>();
			MachineEnvironment.Footer.ToBusyStop();
		}

		/// <summary>
		/// Returns the footer to idle only when a slot footer exists; the dragon-start step
		/// switches it to busy unconditionally.
		/// </summary>
		private void OnDragonSpinEnded() {
			MachineEnvironment.EventAggregator.SendMessage<Slot235Events.DragonSpinEnded>();

			if (MachineEnvironment.Footer.SlotFooter != null) {
				MachineEnvironment.Footer.ToIdleStop();
			}
		}

		/// <summary>
		/// Only the first wild reel gets the mage win, even when several reels are wild.
		/// </summary>
		public AbstractIntervalAction GetMageAnimation(Core.ReelNetAPI.SpinResponse response) {
			var reels = GetWildReels(response);
			if(reels.Count == 0) {
				return new EmptyIntervalAction(0);
			}

			return _controller.GetWildReelWinAction(reels.First(), mage: true);
		}

		/// <summary>
		/// Shows the indicator only when the fire event is for the reel the current flight targets.
		/// </summary>
		private void FireOnReel(int reel) {
			if(_actualReel == reel) {
				_controller.ShowWildReel(reel);
			}
		}
	}
	#endregion //WildReelsComponent
}
