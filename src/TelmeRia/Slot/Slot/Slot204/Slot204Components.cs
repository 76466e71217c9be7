/*
 * Slot-specific components for a multi-engine slot, built on the Slot137 and Slot190 components
 * they extend. Before the state machine handles each spin response, a response modifier collapses
 * a fully filled respin block into one icon. The slot params define extra engines and reel
 * mappings, and the slot switcher binds scene nodes and reel engines to the regular, respin and
 * free-spin modes. The animation component switches modes on free-spin events and runs a separate
 * base-respin start. Several components share one base-respin detector, so they all agree on when
 * that mode is on.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.ReelsEffects;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Interfaces;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Animations;
using TelmeRia.Slot.Slot.Slot137.IconEnumerator;
using TelmeRia.Slot.Slot.Slot137.Jackpot;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.Slot.Slot141.Engine;
using TelmeRia.Slot.Slot.Slot190;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

#endregion

namespace TelmeRia.Slot.Slot.Slot204
{
	/// <summary>
	/// Extends the Slot137 free-spin and respin animations with a base-respin path and with mode
	/// switches driven by free-spin events from the event aggregator.
	/// </summary>
	internal class Slot204FreeSpinAnimationComponent : Slot137FreeSpinsAnimationComponent,
		IListener<TelmeRia.Core.EventArgs.FreeSpins.Started>,
		IListener<TelmeRia.Core.EventArgs.FreeSpins.Ended>,
		IListener<TelmeRia.Core.EventArgs.FreeSpins.Recovery>
	{
		private readonly IActivityEngineDetector _baseRespinDetector;
		private readonly IReelsEffect _giantReelEffect;

		/// <summary>
		/// Compares the current response with the previous one, so it describes the spin that has
		/// just landed.
		/// </summary>
		private bool IsBaseRespinTrigger => _baseRespinDetector.IsActive(CurrentResponse.ViewReels, CurrentResponse, PreviousResponse);

		/// <summary>
		/// Respins start when the current response has respins and the previous response either had
		/// none or was itself a base-respin trigger, so a base-respin trigger spin counts as the
		/// start.
		/// </summary>
		protected override bool IsRespinsStart =>
			(_baseRespinDetector.IsActive(PreviousResponse.ViewReels, PreviousResponse) || PreviousResponse.ReSpinCount == 0) && CurrentResponse.ReSpinCount > 0;

		/// <summary>
		/// The base end condition is suppressed while the previous response still shows an active
		/// base respin.
		/// </summary>
		protected override bool IsRespinsEnd => base.IsRespinsEnd && !_baseRespinDetector.IsActive(PreviousResponse.ViewReels, PreviousResponse);

		/// <summary>
		/// After respins the game goes back to free-spin mode if free spins remain, otherwise to
		/// regular mode.
		/// </summary>
		protected override int SlotModeAfterRespins => CurrentResponse.FreeSpins.Count > 0 ? SlotConfig.FreeSpinSlotMode : SlotConfig.RegularSlotMode;

		public Slot204FreeSpinAnimationComponent(
			Slot137AnimReelEngineComponent animReelEngineComponent,
			IList<ILandingAnimator> landingAnimators,
			ISlot137Config slotConfig,
			IRespinHelper respinHelper,
			ISlot137RespinCounterPanel counterPanel,
			ISlot137RespinSoundsProvider respinSoundsProvider,
			IActivityEngineDetector baseRespinDetector,
			IReelsEffect giantReelEffect,
			int animEngineIndex = 4,
			int regularEngineIndex = 0)
			: base(animReelEngineComponent, landingAnimators, slotConfig, respinHelper, counterPanel, respinSoundsProvider, animEngineIndex, regularEngineIndex)
		{
			_baseRespinDetector = baseRespinDetector;
			_giantReelEffect = giantReelEffect;
		}

		public override void Subscribe()
		{
			base.Subscribe();
			MachineEnvironment.EventAggregator.AddListener(this);
		}

		public override void Unsubscribe()
		{
			MachineEnvironment.EventAggregator.RemoveListener(this);
			base.Unsubscribe();
		}

		/// <summary>
		/// The switcher also receives the free-spin engine indexes, so those engines are kept out
		/// of the respin group (see Slot204SlotSwitcher.Initialize).
		/// </summary>
		protected override IActionSlotSwitcher CreateSlotSwitcher()
		{
			var switcher = new Slot204SlotSwitcher(_reelEngines, CounterPanel, MachineEnvironment.SlotScene, AnimEngineIndex, RegularEngineIndex, SlotConfig,
				Slot204Constants.FreeSpinsEngineIndexes);
			switcher.Initialize();
			return switcher;
		}

		/// <summary>
		/// On a base-respin trigger the base run is skipped entirely: the respin start is
		/// announced, its completion is awaited, then BaseRespinStarted is sent and the caller's
		/// awaiter is released.
		/// </summary>
		public override async void Run(Awaiter<bool> awaiter)
		{
			if (IsBaseRespinTrigger)
			{
				var respinActivationAwaiter = new Awaiter();
				// Takes one reference on the awaiter before sending it, so its task completes only
				// once whoever handles ReSpins.Start releases it.
				respinActivationAwaiter.AddRef();
				MachineEnvironment.EventAggregator.SendMessage(new TelmeRia.Core.EventArgs.ReSpins.Start(respinActivationAwaiter, 1, 1));
				await respinActivationAwaiter.Task;

				// Sent only after the respin start has finished, so listeners see the respin mode
				// already active.
				MachineEnvironment.EventAggregator.SendMessage<Slot204Events.BaseRespinStarted>();
				awaiter.Release();
				return;
			}

			base.Run(awaiter);
		}

		/// <summary>
		/// A zero-length action, so there is no delay before free spins.
		/// </summary>
		protected override AbstractIntervalAction GetFreeSpinsDelayAnimation(SpinResponse current, SpinResponse previous) => new EmptyIntervalAction(0);

		/// <summary>
		/// The giant reel effect plays at the same time as the base final animation, not after it.
		/// </summary>
		public override AbstractIntervalAction GetFinalMoonAnimation() => new ParallelInterval(base.GetFinalMoonAnimation(), _giantReelEffect.GetEffectAction());

		/// <summary>
		/// A base-respin trigger has nothing to recover, so recovery plays an empty action.
		/// </summary>
		protected override AbstractIntervalAction RespinsRecoveryAnimation(SpinResponse current)
		{
			if (IsBaseRespinTrigger)
				return new EmptyIntervalAction(0);
			return base.RespinsRecoveryAnimation(current);
		}

		/// <summary>
		/// Started and Recovery both move to free-spin mode; Ended returns to regular mode.
		/// </summary>
		public void Handle(TelmeRia.Core.EventArgs.FreeSpins.Started message)
		{
			SlotSwitcher.Switch(SlotConfig.FreeSpinSlotMode);
		}

		public virtual void Handle(TelmeRia.Core.EventArgs.FreeSpins.Ended message)
		{
			SlotSwitcher.Switch(SlotConfig.RegularSlotMode);
		}

		public void Handle(TelmeRia.Core.EventArgs.FreeSpins.Recovery message)
		{
			SlotSwitcher.Switch(SlotConfig.FreeSpinSlotMode);
		}
	}

	/// <summary>
	/// Runs the response modifier on each incoming response before the base state machine processes
	/// it.
	/// </summary>
	internal class Slot204GameStateMachineComponent : RespinMultiEngineGameStateMachineComponent
	{
		private readonly IResponseModifier<SpinResponse> _modifier;

		public Slot204GameStateMachineComponent(IResponseModifier<SpinResponse> modifier, int animEngineIndex = -1) : base(animEngineIndex)
		{
			_modifier = modifier;
		}

		protected override void UpdateOnResponseReceived(SpinResponse response)
		{
			// The incoming response is changed in place, with CurrentResponse passed as the
			// previous response; doing this before the base call means the base logic sees the
			// rewritten reels.
			_modifier.Modify(response, CurrentResponse);
			base.UpdateOnResponseReceived(response);
		}
	}

	/// <summary>
	/// When the detector is active, keeps one icon of a fully filled rectangular block and blanks
	/// the rest of the block.
	/// </summary>
	public class Slot204ResponseReelsModifier : IResponseModifier<SpinResponse>
	{
		protected readonly IActivityEngineDetector _activityEngineDetector;
		protected readonly Rectangle _reelBounds;
		protected readonly int _emptyIconId;

		private readonly IReadOnlyList<int> _iconIds;

		public Slot204ResponseReelsModifier(IActivityEngineDetector activityEngineDetector, Rectangle reelBounds, IReadOnlyList<int> iconIds, int emptyIconId)
		{
			_activityEngineDetector = activityEngineDetector;
			_reelBounds = reelBounds;
			_iconIds = iconIds;
			_emptyIconId = emptyIconId;
		}

		public virtual void Modify(SpinResponse current, SpinResponse previous)
		{
			if (!_activityEngineDetector.IsActive(current.ViewReels, current, previous))
				return;

			DoReplace(current, _reelBounds, _emptyIconId);
		}

		/// <summary>
		/// The block's icon is read from the top-left cell of reelBounds. Example: bounds 3x3 at
		/// (1,0), all nine cells hold an id listed in _iconIds, so the count is 9 = 3*3; the cell
		/// (1,0) keeps its icon and the other eight become replaceIconId.
		/// </summary>
		protected void DoReplace(SpinResponse current, Rectangle reelBounds, int replaceIconId)
		{
			var respinIcon = new IconIndex(reelBounds.X, reelBounds.Y, current.ViewReels[reelBounds.X][reelBounds.Y], true);
			// Ids outside the configured list leave the reels untouched.
			if (!_iconIds.Contains(respinIcon.DrawableIndex))
				return;

			// FindIcons can return matches outside the block, so only cells inside reelBounds are
			// counted.
			var allRespinIcons = current.FindIcons(respinIcon.DrawableIndex)
				.Where(i => reelBounds.Contains(i.Reel, i.Line))
				.ToList();
			// A partly filled block is left as it is; the replacement applies only when every cell
			// of the block matches.
			if (allRespinIcons.Count != reelBounds.Width * reelBounds.Height)
				return;

			// The top-left cell is kept as the block's single remaining icon.
			allRespinIcons.Remove(respinIcon);
			foreach (var icon in allRespinIcons)
				current.ViewReels[icon.Reel][icon.Line] = replaceIconId;
		}
	}

	/// <summary>
	/// Adds three more graphics engines and their reel mappings to the Slot137 setup, and shares
	/// one respin detector between the regular and respin activity checks.
	/// </summary>
	internal class Slot204SlotParams : Slot137SlotParams
	{
		private readonly IActivityEngineDetector _respinDetector;

		public Slot204SlotParams(IActivityEngineDetector baseRespinDetector)
		{
			// Wraps the base-respin detector given by the caller; the same instance is returned
			// for both activity detectors below.
			_respinDetector = new Slot204RespinActivityEngineDetector(baseRespinDetector);
			ScatterIcons = new List<IconDescr>
			{
				new IconDescr(1, 1),
				new IconDescr(28, 1),
			};
		}

		/// <summary>
		/// The added params come after the base ones in Params: the giant reel first, then two
		/// separate but identical 1x3 free-spin setups.
		/// </summary>
		protected override void DefineSlotParams()
		{
			base.DefineSlotParams();
			Params.Add(CreateGiantReelSlotParams());
			Params.Add(CreateRegularFreeSpinsSlotParams());
			Params.Add(CreateRegularFreeSpinsSlotParams());
		}

		/// <summary>
		/// A single 1x1 cell whose scatter is 28 and whose wild is 44.
		/// </summary>
		private IGraphicsSlotParams CreateGiantReelSlotParams()
		{
			return new DefaultGraphicsSlotParams
			{
				ReelCount = 1,
				LineCount = 1,
				ScatterIcons = new List<IconDescr>
				{
					new IconDescr(28, 1),
				},
				WildIcons = new List<IconDescr>
				{
					new IconDescr(44, 1),
				},
				BonusIcons = new List<IconDescr>(),
				ResourceConvention = new MultiEngineResourceNameConvention()
			};
		}

		/// <summary>
		/// One reel of three lines, with scatter 1 and wild 2, matching the two 1x3 mappings in
		/// DefineMapReels.
		/// </summary>
		private IGraphicsSlotParams CreateRegularFreeSpinsSlotParams()
		{
			return new DefaultGraphicsSlotParams
			{
				ReelCount = 1,
				LineCount = 3,
				ScatterIcons = new List<IconDescr>
				{
					new IconDescr(1, 1),
				},
				WildIcons = new List<IconDescr>
				{
					new IconDescr(2, 1),
				},
				BonusIcons = new List<IconDescr>(),
				ResourceConvention = new MultiEngineResourceNameConvention()
			};
		}

		protected override void DefineMapReels()
		{
			base.DefineMapReels();
			// All three new mappings share this detector, which combines the respins and
			// free-spins detectors.
			var regularDetector = new CompositeActivityEngineDetector(
				new InActivityEngineDetector(new ReSpinsActivityEngineDetector()),
				new FreeSpinsActivityEngineDetector()
			);
			var s1x3Size = new Size(1, 3);
			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(new Vector2D(1, 0), new Size(1, 1)), new Size(1, 1),
				WinLinesMapping.Wrong, regularDetector));
			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(Vector2D.Zero, s1x3Size), s1x3Size,
				WinLinesMapping.Wrong, regularDetector));
			ReelMappings.Add(new MultiEngineReelMapping(new Rectangle(new Vector2D(4, 0), s1x3Size), s1x3Size,
				WinLinesMapping.Wrong, regularDetector));
		}

		/// <summary>
		/// The regular detector is built from the free-spin detector and the shared respin
		/// detector.
		/// </summary>
		protected override IActivityEngineDetector CreateRegularActivityDetector()
		{
			return new InActivityEngineDetector(new FreeSpinsActivityEngineDetector(), _respinDetector);
		}

		protected override IActivityEngineDetector CreateRespinActivityDetector()
		{
			return _respinDetector;
		}
	}

	/// <summary>
	/// Binds each slot mode to a scene node and a group of reel engines.
	/// </summary>
	internal class Slot204SlotSwitcher : Slot137SlotSwitcher
	{
		private readonly IReadOnlyList<int> _freeSpinSlotIndexes;

		public Slot204SlotSwitcher(IReadOnlyList<ReelEngine> reelEngines,
			ISlot137RespinCounterPanel panel,
			GameComponent slotScene,
			int animEngineIndex,
			int regularEngineIndex,
			ISlotSwitcherConfig switcherConfig,
			IReadOnlyList<int> freeSpinSlotIndexes)
			: base(reelEngines, panel, slotScene, animEngineIndex, regularEngineIndex, switcherConfig)
		{
			_freeSpinSlotIndexes = freeSpinSlotIndexes;
		}

		/// <summary>
		/// Three controllers are added, one each for regular, respin and free-spin mode.
		/// </summary>
		public override void Initialize()
		{
			// Regular mode drives node slot_0 together with the regular engine only.
			ActivationControllers.Add(
				new Slot137SlotActivationController(SwitchConfig.RegularSlotMode,
					SlotScene.FindById<ControlNode>("slot_0").GetArray(),
					ReelEngines[RegularEngineIndex].GetArray(), "default", "hide"));
			// Respin mode takes every engine that is not the regular engine, not the animation
			// engine and not listed as a free-spin engine.
			var activationController = new Slot137SlotActivationController(SwitchConfig.RespinSlotMode,
				SlotScene.FindById<ControlNode>("slot_1").GetArray(),
				ReelEngines.Where((i, idx) => idx != RegularEngineIndex && idx != AnimEngineIndex && !_freeSpinSlotIndexes.Contains(idx)).ToList(),
				"show", "hide");
			ActivationControllers.Add(activationController);
			// Free-spin mode drives node slot_2 together with the engines at the given free-spin
			// indexes, in the order of that list.
			var fsSceneActivationController = new Slot137SlotActivationController(SwitchConfig.FreeSpinSlotMode,
				SlotScene.FindById<ControlNode>("slot_2").GetArray(),
				_freeSpinSlotIndexes.Select(i => ReelEngines[i]).ToList(),
				"default", "hide");
			ActivationControllers.Add(fsSceneActivationController);
		}
	}
}

namespace TelmeRia.Slot.Slot.Slot204.Jackpot
{
	/// <summary>
	/// Runs without denomination: a null denomination helper is passed in, and creating the
	/// denomination is a no-op.
	/// </summary>
	internal class Slot204JackpotComponent : Slot137JackpotComponent
	{
		public Slot204JackpotComponent(IJackpotConfig jackpotConfig, IMachineOpenPopupManager machineOpenPopupManager, IStageHolder stageHolder)
			: base(jackpotConfig, new NullDenominationHelper(), machineOpenPopupManager, stageHolder)
		{
		}

		protected override void CreateDenomination()
		{
		}

		/// <summary>
		/// The mega lock bet is the bet manager's feature value.
		/// </summary>
		protected override double GetMegaLockBet() => MachineEnvironment.BetManager.FeatureValue;

		/// <summary>
		/// Mega is on for every bet.
		/// </summary>
		protected override bool IsMegaActive(double bet) => true;
	}

	internal class Slot204JackpotTooltipComponent : Slot137BaseJackpotTooltipComponent
	{
		/// <summary>
		/// The tooltip appears at start only outside free spins and respins.
		/// </summary>
		protected override bool ShowOnStartCondition => CurrentResponse.FreeSpins.Count == 0 && CurrentResponse.ReSpinCount == 0;

		protected override InfoTooltip CreateTooltip(GameComponent button, GameComponent tooltip)
		{
			return new Slot137InfoTooltip(MachineEnvironment.Game, button, tooltip, MachineEnvironment.CheatArea, 10000);
		}
	}
}

namespace TelmeRia.Slot.Slot.Slot204.Icon
{
	using static TelmeRia.Slot.Slot.Slot204.Slot204Constants;

	/// <summary>
	/// Dims icons while a base respin is active, using the shared base-respin detector.
	/// </summary>
	internal class Slot204DimmedIconsComponent : Slot190DimmedIconsComponent
	{
		private readonly IActivityEngineDetector _baseRespinDetector;

		/// <summary>
		/// Checks the current response against the previous one; when no base respin is active
		/// there, this returns true.
		/// </summary>
		protected override bool IsNeedReturn => !_baseRespinDetector.IsActive(CurrentResponse.ViewReels, CurrentResponse, PreviousResponse);

		public Slot204DimmedIconsComponent(IList<int> iconIds, IActivityEngineDetector baseRespinDetector) : base(iconIds)
		{
			_baseRespinDetector = baseRespinDetector;
		}

		/// <summary>
		/// Unlike IsNeedReturn, this checks only the given response.
		/// </summary>
		protected override bool IsNeedDim(SpinResponse response) => _baseRespinDetector.IsActive(response.ViewReels, response);
	}

	/// <summary>
	/// Swaps the icons drawn on the regular engine after free spins or respins end, and sets the
	/// free-spin engine's first cell when free spins begin.
	/// </summary>
	internal class Slot204IconEnumeratorComponent : Slot137IconEnumeratorComponent, IListener<TelmeRia.Core.EventArgs.FreeSpins.End>, IListener<RespinEvents.End>,
		IListener<TelmeRia.Core.EventArgs.FreeSpins.Start>
	{
		private readonly IReadOnlyDictionary<int, int> _replaceIcons;
		private readonly int _regularEngineIndex;
		private readonly int _freeSpinEngineIndex;
		private readonly int _fsStartIconId;

		private ReelEngine _reelEngine;
		private ReelEngine _fsReelEngine;
		private Index _drawableIndex;
		private Index _fsDrawableIndex;

		public Slot204IconEnumeratorComponent(IRespinHelper respinHelper, int emptyIconId, int regularEngineIndex, int freeSpinEngineIndex, int fsStartIconId,
			IReadOnlyDictionary<int, int> replaceIcons) : base(respinHelper, emptyIconId)
		{
			_replaceIcons = replaceIcons;
			_regularEngineIndex = regularEngineIndex;
			_freeSpinEngineIndex = freeSpinEngineIndex;
			_fsStartIconId = fsStartIconId;
		}

		/// <summary>
		/// Caches both engines and their drawable-index components; the handlers below need these,
		/// so Initialize must run before any event arrives.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
			_reelEngine = _multiEnvironment.MultiReelEngines.ReelEngines[_regularEngineIndex];
			_fsReelEngine = _multiEnvironment.MultiReelEngines.ReelEngines[_freeSpinEngineIndex];
			_drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
			_fsDrawableIndex = _fsReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
		}

		public override void Subscribe()
		{
			base.Subscribe();
			MachineEnvironment.EventAggregator.AddListener(this);
			// ReplaceIcons can run from this state entry, after FreeSpins.End once its awaiter
			// completes, and on RespinEvents.End.
			GameStateMachine.EndOfFreeSpins.Entered += ReplaceIcons;
		}

		public override void Unsubscribe()
		{
			// Guards against GameStateMachine being null.
			if (GameStateMachine != null)
			{
				GameStateMachine.EndOfFreeSpins.Entered -= ReplaceIcons;
			}

			MachineEnvironment.EventAggregator.RemoveListener(this);
			base.Unsubscribe();
		}

		/// <summary>
		/// Waits for the end sequence to finish before changing the icons.
		/// </summary>
		public async void Handle(TelmeRia.Core.EventArgs.FreeSpins.End message)
		{
			await message.Awaiter.Task;
			ReplaceIcons();
		}

		public void Handle(RespinEvents.End message)
		{
			ReplaceIcons();
		}

		/// <summary>
		/// Changes only the displayed entities; CurrentResponse.ViewReels is read but never
		/// written.
		/// </summary>
		private void ReplaceIcons()
		{
			CurrentResponse.ViewReels.For((reels, reel, line) =>
			{
				// Cells with no force-stopped entity are read but not drawn.
				var index = _reelEngine?.GetForceStopedEntity(reel, line);

				var iconType = reels[reel][line];
				// An empty cell gets a random id from Random.Next(2, 12) before the replacement
				// lookup.
				if (iconType == EmptyIconId)
					iconType = Random.Next(2, 12);
				int newIconType;
				// Ids that are missing from _replaceIcons are drawn unchanged.
				var replace = _replaceIcons.TryGetValue(iconType, out newIconType) ? newIconType : iconType;

				index?.Set(_drawableIndex, replace);
			});
		}
		
		public void Handle(TelmeRia.Core.EventArgs.FreeSpins.Start message)
		{
			// Fires only on a real transition: PreviousResponse must exist and have zero free
			// spins, because a null there compares unequal to 0; only then does cell (0,0) of the
			// free-spin engine get the start icon.
			if(CurrentResponse.FreeSpins.Count > 0 && PreviousResponse?.FreeSpins?.Count == 0)
				_fsReelEngine.GetStopedEntity(0,0)?.Set(_fsDrawableIndex, _fsStartIconId);
		}
	}
}
