/*
 * Runs the chest feature on each spin. Wilds that belong to a chest fly coins into it and are
 * swapped for a replacement icon, and the chest then advances, plays a win or shows its new step.
 * Initialize creates one chest per configured progressive id and shows the state from the
 * start-game response. Bonus completion or cancellation resets every chest and re-reads a
 * response. Run builds one parallel action for all chests, holds the awaiter while it plays and
 * removes substituted icons afterwards.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Extensions;
using TelmeRia.Shared.Slot.Events;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Shared;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.ReelNetAPI.Providers;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.Slot.Slot142.RandomWild;
using TelmeRia.Slot.SlotCommon.Slot237;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Slots.Common.Utils.Machines;
using TelmeRia.Slot.Components;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using StartGameResponse = Slots.Common.API.Model.Machine.StartGameResponse;

namespace TelmeRia.Slot.Slot.Slot237.ProgressiveChests {
	[Obsolete("Use TelmeRia.Slot.Slot.Slot237.Progress infrastructure instead")]
	internal class Slot237ProgressiveChestComponent : ListenerSlotComponent, IListener<ProgressiveBonusCompleted>, IListener<BonusCanceled>, IListener<BonusEnded>, IRunnerComponent {

		protected const string FlyObjectName = "slot/coins.object";

		protected readonly ISlot237ChestConfig ChestConfig;
		private readonly IIconReplaceRule _iconReplaceRule;

		private ReelEngine _reelEngine;
		private SoundPlayerNode _wildSound;
		
		protected virtual ReelEngine ReelEngine {
			get => _reelEngine;
		}

		/// <summary>
		/// Resolved from the entities engine on each access; Substitute uses it to set the drawn id
		/// on the force-stopped entity.
		/// </summary>
		protected virtual Index DrawableIndex {
			get => ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
		}

		protected virtual int DelayBeforeFly => 750;

		protected readonly List<ISlotChest> Chests = new List<ISlotChest>();

		protected virtual string HolderName => "chests";

		public Slot237ProgressiveChestComponent(ISlot237ChestConfig chestConfig, IIconReplaceRule iconReplaceRule) {
			ChestConfig = chestConfig;
			_iconReplaceRule = iconReplaceRule;
		}

		public override void Initialize() {
			base.Initialize();

			_reelEngine =  MachineEnvironment.ReelEngine;
			_wildSound = MachineEnvironment.SoundsScene.FindById("wild_sound").GetSound();
			var holder = MachineEnvironment.SlotScene.FindById(HolderName);

			// Both config lists are read at the same index, so ChestWildIds needs at least as many
			// entries as ChestProgressiveIds. The chest id is simply the list position.
			for (var i = 0; i < ChestConfig.ChestProgressiveIds.Count; i++) {
				var chestId = i;
				var progressiveId = ChestConfig.ChestProgressiveIds[chestId];
				var wildId = ChestConfig.ChestWildIds[chestId];

				var flyingObjectActivator = CreateFlyingObjectActivator(chestId);
				var chest = CreateChest(holder, flyingObjectActivator, chestId, progressiveId, wildId);
				Chests.Add(chest);
			}

			// Parsing comes before SetChestStep because each chest uses the parsed win flag to
			// decide whether to play its activate animation.
			ParseProgressiveStates(StartGameResponse);
			SetChestStep();
		}

		public override void Subscribe() {
			base.Subscribe();
			GameStateMachine.EndFreeSpinToIdle.Triggered += OnFreeSpinsEnded;
			this.AddListeners<ProgressiveBonusCompleted, BonusCanceled, BonusEnded>();
		}

		public override void Unsubscribe() {
			// Null-checked so the listener removal and base cleanup still run when no state
			// machine is set.
			if (GameStateMachine != null) {
				GameStateMachine.EndFreeSpinToIdle.Triggered -= OnFreeSpinsEnded;
			}
			this.RemoveListeners<ProgressiveBonusCompleted, BonusCanceled, BonusEnded>();
			base.Unsubscribe();
		}

		protected virtual ISlotChest CreateChest(AbstractNode chestHolder, Slot125FlyingObjectActivatorBase flyingObjectActivator, int chestId, int progressiveId, int wildId) {
			var chest = new Slot237Chest(chestHolder, flyingObjectActivator, chestId, progressiveId, wildId);
			chest.Initialize();
			return chest;
		}

		protected virtual Slot125FlyingObjectActivatorBase CreateFlyingObjectActivator(int chestId) {
			var env = (MultiEngineMachineEnvironment)MachineEnvironment;
			return new Slot125FlyingObjectActivatorBase(MachineEnvironment.SlotScene, MachineEnvironment.Game, MachineEnvironment.ResourceFactory, env.MultiReelEngines.ReelEngines, FlyObjectName, "fly_holder", "coins_holder_" + chestId);
		}

		private void OnFreeSpinsEnded(Monosyne.Events.Event e) {
			
		}

		public void Handle(ProgressiveBonusCompleted message) {
			ResetChestsOnBonusCompleted(message.StartGame);
		}
		
		protected virtual void ResetChestsOnBonusCompleted(StartGameResponse startGame) {
			// On bonus completion the chests are reset from the start-game's last spin result. On
			// cancellation, ResetChestsOnBonusCancelled uses StartGameResponse instead.
			var response = startGame.lastSpinResult.ToSpinResponse();
			ResetChests(response);
		}
		
		public void Handle(BonusCanceled message) {
			ResetChestsOnBonusCancelled();
		}

		/// <summary>
		/// Each chest first plays its reset and zeroes its indices. The following parse therefore
		/// treats 0 as the previous step before the new step is shown.
		/// </summary>
		private void ResetChests(SpinResponse response) {
			Chests.ForEach(x => x.ResetChest());
			ParseProgressiveStates(response);
			SetChestStep();
		}

		public void Handle(BonusEnded message) {
			UpdateTotalWinAmount(message.WinAmount);
		}

		protected virtual void ResetChestsOnBonusCancelled() {
			ResetChests(StartGameResponse);
		}
		
		protected virtual void UpdateTotalWinAmount(double winAmount)
		{
			// Only a change from a response with free spins to one without adds the bonus win; in
			// every other case the amount is ignored.
			if (PreviousResponse?.FreeSpins.Count > 0) {
				if (CurrentResponse?.FreeSpins.Count == 0)
				{
					// add the total win amount to FreeSpinAmount to display correct total win
					CurrentResponse.FreeSpinsAmount += winAmount;
				}
			}
		}

		private List<IconIndex> GetWildIcons(SpinResponse response, int iconId) {
			var wilds = new List<IconIndex>();
			// Scans every visible cell, with reel i and line j as the icon's position, so a chest
			// collects every matching cell and not just one per reel.
			var reels = response.ViewReels;
			for (var i = 0; i < reels.Count; i++) {
				for (var j = 0; j < reels[i].Count; j++) {
					var id = reels[i][j];
					if (iconId == id) {
						wilds.Add(new IconIndex(i, j, id, true));
					}
				}
			}

			return wilds;
		}

		private void ParseProgressiveStates(SpinResponse response)
		{
			Chests.ForEach(x => x.ParseProgressiveStates(response));
		}

		private void SetChestStep() {
			Chests.ForEach(x => x.SetChestStep());
		}

		protected virtual void Substitute(int reel, int line, int id) {
			// The replacement id is written to the stopped entity and, when one exists, to the
			// force-stopped entity too, so both draw the new icon.
			var stopedIconIndex = ReelEngine.GetStopedIconIndex(reel, line);
			ReelEngine.SubstituteEntity(reel, line, stopedIconIndex, id, false);
			
			var forceStopedEntity = ReelEngine.GetForceStopedEntity(reel, line);
			forceStopedEntity?.Set(DrawableIndex, id);
		}

		/// <summary>
		/// Called by Run only after the whole animation has finished.
		/// </summary>
		private void RemoveSubstitutedIcons() {
			ReelEngine.StopAllAnimations();
			ReelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
		}

		protected virtual void StartAnimationOnIcon(IconIndex icon) {
			var entity = ReelEngine.GetStopedEntity(icon.Reel, icon.Line);
			ReelEngine.StartAnimation(entity, "", null);
		}

		private AbstractIntervalAction GetAnimationActions() {
			bool hasWilds = false;
			var chestAnimations = new List<AbstractIntervalAction>();
			
			
			// Every chest gets a sequence even when it has no wilds, so its progress is still
			// parsed and its win or step shown on each run.
			foreach (var chest in Chests) {
				var wilds = GetWildIcons(CurrentResponse, chest.WildId);
				var chestActions = new List<AbstractIntervalAction>();
				var substituteActions = new List<AbstractIntervalAction>();
				
				foreach (var wild in wilds) {
					var wildActions = new List<AbstractIntervalAction>();
					// For each wild the icon animates and then a coin flies. The delayed
					// substitution is kept in a separate list so it can run alongside the chest
					// update animation once all flights end.
					wildActions.Add(new FuncIntervalAction(() => StartAnimationOnIcon(wild)));
					wildActions.Add(GetCoinFlyAnimation(chest, wild));
					
					var substituteIconAction = new List<AbstractIntervalAction>();
					substituteIconAction.Add(new OnceFactoredLazyAction(() => new DelayAction(chest.GetSubstituteDelay())));
					substituteIconAction.Add(new FuncIntervalAction(() => Substitute(wild.Reel, wild.Line, _iconReplaceRule.GetReplacedWildIcon(wild.DrawableIndex))));
					chestActions.Add(new SequenceInterval(wildActions.ToArray()));
					
					substituteActions.Add(new SequenceInterval(substituteIconAction.ToArray()));

					hasWilds = true;
				}

				chestAnimations.Add(GetChestAnimations(chest, wilds, chestActions, substituteActions));
			}

			// The wild sound is added as one more parallel branch only when at least one chest
			// found a wild.
			if (hasWilds) {
				chestAnimations.Add(GetSoundActions());
			}
			
			return new ParallelInterval(chestAnimations.ToArray());
		}

		protected virtual AbstractIntervalAction GetSoundActions() {
			return _wildSound.GetPlaySoundAnimation();
		}

		protected virtual AbstractIntervalAction GetChestAnimations(ISlotChest chest, List<IconIndex> wilds, List<AbstractIntervalAction> chestActions, List<AbstractIntervalAction> substituteActions) {
			// Flights finish first, then substitutions run beside the update animation, then the
			// state is parsed from CurrentResponse. The win animation is requested through a
			// factory rather than at build time, because GetWinAnimation reads the win flag that
			// the parse step has just set. SetChestStep runs last and shows the new step, or
			// nothing on a win.
			return new SequenceInterval(
				new ParallelInterval(chestActions),
				new ParallelInterval(
					new ParallelInterval(substituteActions),
					GetChestUpdateAnimation(chest, wilds)
				),
				new FuncIntervalAction(() => chest.ParseProgressiveStates(CurrentResponse)),
				new OnceFactoredLazyAction(() => chest.GetWinAnimation()),
				new FuncIntervalAction(() => chest.SetChestStep())
			);
		}

		protected virtual AbstractIntervalAction GetChestUpdateAnimation(ISlotChest chest, List<IconIndex> wilds) {
			// Without wilds the update animation is replaced by a zero-length action, so the
			// sequence keeps the same shape.
			if (wilds.Count > 0) {
				return chest.GetUpdateAnimation();
			}
			return new EmptyIntervalAction(0);
		}
		
		protected virtual AbstractIntervalAction GetCoinFlyAnimation(ISlotChest chest, IconIndex wild) {
			var wait = new WaitAction();

			// Waits DelayBeforeFly and then starts the flight. The trailing WaitAction holds the
			// sequence until the fly-end callback sets Skip, so substitution cannot begin before
			// the coin arrives.
			return new SequenceInterval(
				new DelayAction(DelayBeforeFly),
				new FuncIntervalAction(() => chest.StartFlying(wild.Reel, wild.Line, () => wait.Skip = true)),
				wait
			);
		}

		public async void Run(Awaiter<bool> awaiter) {
			var animations = GetAnimationActions();
			
			// AddRef comes before the await and Release only after the substituted icons are
			// removed, so whoever waits on the awaiter sees the reels already restored.
			awaiter.AddRef();
			await MachineEnvironment.Game.FramePulse.StartActionAsync(animations);
			RemoveSubstitutedIcons();
			awaiter.Release();
		}
	}
}
