/*
 * Builds and caches an ISlotBehavior for every SlotBehaviorDescription preset, wiring the action
 * plan builder's start, stop and after-spin methods to the game config's spin settings and the
 * environment's sound models. The constructor fills the dictionary once, and CreateBehavior only
 * looks entries up. The environment's builder and sound models are read during construction, so
 * they must be set beforehand.
 */
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using Monosyne.Actions.Interval;
using System;
using System.Collections.Generic;

namespace TelmeRia.Core.BaseGame.SlotBehavior
{
	public class SlotBehaviorFactory
	{
		protected IGameConfig _gameConfig;
		protected GameEnvironment _environmentCreator;
		protected BaseActionPlanBuilder _actionPlanBuilder;
		/// <summary>
		/// Keys compare by reference, so only the static preset objects find an entry.
		/// </summary>
		protected Dictionary<SlotBehaviorDescription, ISlotBehavior> _behaviors;

		public SlotBehaviorFactory(GameEnvironment environmentCreator, IGameConfig gameConfig)
		{
			_gameConfig = gameConfig;
			_environmentCreator = environmentCreator;
			// This is null when the environment's builder is unset or is not a
			// BaseActionPlanBuilder, and every registered behavior calls through it.
			_actionPlanBuilder = _environmentCreator.GetActionPlanBuilder<BaseActionPlanBuilder>();
			_behaviors = new Dictionary<SlotBehaviorDescription, ISlotBehavior>();
			RegisterActionPlans();
		}

		/// <summary>
		/// Adapts a five-argument after-spin builder to the four-argument shape SlotBehavior takes
		/// by fixing config in fourth place: calling the result with (lines, reels, cfg, snd) runs
		/// afterSpin(lines, reels, cfg, config, snd). config is captured when this method runs and
		/// is not read again later.
		/// </summary>
		protected Func<List<Line>, List<List<int>>, ISpinConfig, IReelSoundModel, AbstractIntervalAction> ClosureAnticipationConfig(Func<List<Line>, List<List<int>>, ISpinConfig, IAnticipationConfig, IReelSoundModel, AbstractIntervalAction> afterSpin, IAnticipationConfig config)
		{
			return (line, reels, cfg, snd) => afterSpin(line, reels, cfg, config, snd);
		}
		
		/// <summary>
		/// The start and stop lambdas read _gameConfig.AnticipationConfig each time they are
		/// invoked. Spin configs, sound models and method groups such as BuildRegularLineAnimation
		/// are taken once, here. Only the free-spin entry stops through StopFreeSpinBehavior.
		/// </summary>
		protected void RegisterActionPlans()
		{
			_behaviors[SlotBehaviorDescription.RegularSpinExpandingWild] = new SlotBehavior(
				(cfg, snd) => _actionPlanBuilder.BuildStartSpinPlan(cfg, snd, _gameConfig.AnticipationConfig),
				(viewReels, spinConfig, sounds) => _actionPlanBuilder.CheckAnticipationsBehavior(viewReels, _gameConfig.AnticipationConfig, spinConfig, sounds),
				_actionPlanBuilder.BuildRegularLineAnimation,
				_gameConfig.RegularSpinConfig,
				_environmentCreator.RegularSpinSoundModel);
			
			_behaviors[SlotBehaviorDescription.FreeSpinExpandingWild] = new SlotBehavior(
				(cfg, snd) => _actionPlanBuilder.BuildStartSpinPlan(cfg, snd, _gameConfig.AnticipationConfig),
				(viewReels, spinConfig, sounds) => _actionPlanBuilder.StopFreeSpinBehavior(viewReels, _gameConfig.AnticipationConfig, spinConfig, sounds),
				_actionPlanBuilder.BuildFreeSpinsLineAnimation,
				_gameConfig.FreeSpinConfig,
				_environmentCreator.FreeSpinSoundModel);
			
			// Normal-wild spins play as the expanding-wild ones, so they share those behaviors.
			_behaviors[SlotBehaviorDescription.RegularSpinNormalWild] = _behaviors[SlotBehaviorDescription.RegularSpinExpandingWild];
			// Both aliases read entries set just above, and the indexer throws
			// KeyNotFoundException for a missing key, so these lines must stay after those
			// entries.
			_behaviors[SlotBehaviorDescription.FreeSpinNormalWild] = _behaviors[SlotBehaviorDescription.FreeSpinExpandingWild];
			
			_behaviors[SlotBehaviorDescription.ReSpinNormalWild] = new SlotBehavior(
				(cfg, snd) => _actionPlanBuilder.BuildStartSpinPlan(cfg, snd, _gameConfig.AnticipationConfig),
				(viewReels, spinConfig, sounds) => _actionPlanBuilder.CheckAnticipationsBehavior(viewReels, _gameConfig.AnticipationConfig, spinConfig, sounds),
				_actionPlanBuilder.BuildAutoSpinsLineAnimation,
				_gameConfig.FreeSpinConfig,
				_environmentCreator.RegularSpinSoundModel);
			
			// Same wiring as the normal-wild re-spin above except for the free-spin sound model.
			_behaviors[SlotBehaviorDescription.ReSpinExpandingWild] = new SlotBehavior(
				(cfg, snd) => _actionPlanBuilder.BuildStartSpinPlan(cfg, snd, _gameConfig.AnticipationConfig),
				(viewReels, spinConfig, sounds) => _actionPlanBuilder.CheckAnticipationsBehavior(viewReels, _gameConfig.AnticipationConfig, spinConfig, sounds),
				_actionPlanBuilder.BuildAutoSpinsLineAnimation,
				_gameConfig.FreeSpinConfig,
				_environmentCreator.FreeSpinSoundModel);
			
			_behaviors[SlotBehaviorDescription.AutoSpinExpandingWild] = new SlotBehavior(
				(cfg, snd) => _actionPlanBuilder.BuildStartSpinPlan(cfg, snd, _gameConfig.AnticipationConfig),
				(viewReels, spinConfig, sounds) => _actionPlanBuilder.CheckAnticipationsBehavior(viewReels, _gameConfig.AnticipationConfig, spinConfig, sounds),
				_actionPlanBuilder.BuildAutoSpinsLineAnimation,
				_gameConfig.FreeSpinConfig,
				_environmentCreator.FreeSpinSoundModel);
			
			_behaviors[SlotBehaviorDescription.Scatter] = new SlotBehavior(
				(cfg, snd) => _actionPlanBuilder.BuildStartSpinPlan(cfg, snd, _gameConfig.AnticipationConfig),
				(viewReels, spinConfig, sounds) => _actionPlanBuilder.CheckAnticipationsBehavior(viewReels, _gameConfig.AnticipationConfig, spinConfig, sounds),
				ClosureAnticipationConfig(_actionPlanBuilder.BuildScatterLineAnimation, _gameConfig.AnticipationConfig),
				_gameConfig.RegularSpinConfig,
				_environmentCreator.RegularSpinSoundModel);
			
			_behaviors[SlotBehaviorDescription.Bonus] = new SlotBehavior(
				(cfg, snd) => _actionPlanBuilder.BuildStartSpinPlan(cfg, snd, _gameConfig.AnticipationConfig),
				(viewReels, spinConfig, sounds) => _actionPlanBuilder.CheckAnticipationsBehavior(viewReels, _gameConfig.AnticipationConfig, spinConfig, sounds),
				ClosureAnticipationConfig(_actionPlanBuilder.BuildBonusLineAnimation, _gameConfig.AnticipationConfig), 
				_gameConfig.RegularSpinConfig, 
				_environmentCreator.RegularSpinSoundModel);
		}
		
		/// <summary>
		/// Returns the cached shared instance instead of building one, so the aliased keys yield
		/// the same object. A description made with new, even with preset values, is not found and
		/// causes the throw.
		/// </summary>
		public ISlotBehavior CreateBehavior(SlotBehaviorDescription behaviorDescription)
		{
			if(_behaviors.TryGetValue(behaviorDescription, out var result))
			{
				return result;
			}
			
			throw new NotSupportedException("Factory does not contain predefined behavior!");
		}
	}
}
