/*
 * Runs a wheel feature over five panels, one per reel index from 0 to 4. When a spin response
 * arrives, OnMakeRequest detects the feature results, sets the anticipation, big-win and
 * maximized-multiplier flags, may start an unawaited early presentation for reels with dynamic
 * anticipation, and rewrites nudged reels in the response. Run later triggers whatever results
 * remain, plays their win animations in parallel on a frame-driven ActionActivator, then releases
 * the wheel holders and refills every panel. _featureResults is shared by these paths and by
 * OnReelStopped, and the early presentation leaves only its unplayed results there so Run does not
 * trigger them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.RandomFeature;
using TelmeRia.Slot.Components.RandomFeature.Holder;
using TelmeRia.Slot.Slot.Slot205.Bugs;
using TelmeRia.Slot.Slot.Slot205.Bugs.Animations;
using TelmeRia.Slot.Slot.Slot205.Nudging;
using ContentSystem;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Ext.Cls;
using Monosyne.Ext.Utils;
using Monosyne.Utils;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.SoundSystem.Implementation;
using Slots.Common.StagesBase;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot205.Bugs
{
    internal class Slot205WheelFeatureComponent : SlotComponent, IRunnerComponent, IWheelDataSynchronizer
    {
        private readonly RandomFeatureConfig<IMultiWheelFeatureItem> _featureConfig;
		private readonly IRandomFeatureDetector<IMultiWheelFeatureItem> _featureDetector;
        private readonly Slot205FeaturePanelConfig _featurePanelConfig;
        private readonly IStageHolder _stageHolder;
        private readonly IRandomFeatureHolderFactory<IMultiWheelFeatureItem> _holderFactory;
        private readonly IWheelFeatureDataProvider _provider;
        private readonly Slot205Config _slotConfig;
        private readonly ISwitchableFeature _switchable;
        /// <summary>
        /// Each entry names a reel and a line. Run and ShowPresentationAsync add their trigger
        /// tasks to a dictionary keyed by reel, so a second result for the same reel in one pass
        /// makes Dictionary.Add throw.
        /// </summary>
        private readonly List<RandomFeatureTriggerInfo<IMultiWheelFeatureItem>> _featureResults = new();
        /// <summary>
        /// Keys run from 0 to 4. The loops below index with 0 to Count - 1, so the keys must stay
        /// contiguous from zero.
        /// </summary>
        private readonly IDictionary<int, Slot205WheelFeaturePanel> _panels = new Dictionary<int, Slot205WheelFeaturePanel>();

		/// <summary>
		/// Plays the parallel win animations on the game's frame pulse. OnActiveChanged pauses it,
		/// and a new spin stops it.
		/// </summary>
		private ActionActivator _actionActivator;
		private bool _bigWin;
		private Slot205ReelAnimationsController _controller;
        private bool _isAnticipated;
        /// <summary>
        /// Recomputed on every request. When set, multiplier wins animate with the value 10 and the
        /// maximized sound plays instead of the fly sound.
        /// </summary>
        private bool _isMultiplierMaximized;
        private Slot205NudgingGenerator _nudgingGenerator;

        public Slot205WheelFeatureComponent(RandomFeatureConfig<IMultiWheelFeatureItem> config,
                                                     IRandomFeatureDetector<IMultiWheelFeatureItem> detector,
                                                     IRandomFeatureHolderFactory<IMultiWheelFeatureItem> holderFactory,
                                                     IWheelFeatureDataProvider provider,
                                                     ISwitchableFeature switchable,
                                                     Slot205Config slotConfig,
                                                     Slot205FeaturePanelConfig featurePanelConfig,
                                                     IStageHolder stageHolder)
        {
            _provider = provider;
            _featureConfig = config;
			_slotConfig = slotConfig;
            _switchable = switchable;
            _featureDetector = detector;
            _holderFactory = holderFactory;
            _featurePanelConfig = featurePanelConfig;
            _stageHolder = stageHolder;
        }
        

        public override void Initialize()
        {
            base.Initialize();
			var pulse = MachineEnvironment.Game.FramePulse;
			_actionActivator = new ActionActivator(pulse);
            // Each panel gets its own ActionLauncher, but all of them share the machine's
            // cancellation token source. A panel starts with the provider's current items for its
            // reel.
            for (var i = 0; i < 5; i++)
            {
				var actionLauncher = new ActionLauncher(pulse, MachineEnvironment.CancellationTokenSource);
				var panel = new Slot205WheelFeaturePanel(MachineEnvironment, actionLauncher, _featureConfig, _holderFactory,
                                                         _featurePanelConfig, i);
                panel.Initialize(GetFeatureList(i));
                _panels.Add(i, panel);
            }

            _nudgingGenerator = new Slot205NudgingGenerator(MachineEnvironment.EventAggregator);
            _controller = new Slot205ReelAnimationsController(MachineEnvironment.SlotScene,
                                                              MachineEnvironment.SoundsScene,
                                                              MachineEnvironment.SlotUiControlFactory);
			_controller.Initialize();
        }

        public override void Deinitialize()
        {
            _actionActivator?.Stop();
			base.Deinitialize();
		}

		public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.MakeRequest.Entering += OnSpinStart;
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
            MachineEnvironment.ReelEngine.ReelStoped += OnReelStopped;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;
                GameStateMachine.MakeRequest.Entering -= OnSpinStart;
            }

            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
            MachineEnvironment.ReelEngine.ReelStoped -= OnReelStopped;
			base.Unsubscribe();
        }


		private void OnActiveChanged(Monosyne.Components.GameComponent pulser) {
			// The animations freeze while the game scene is inactive and resume when it becomes
			// active again.
			_actionActivator.Pause = !pulser.Active;
		}

		private IList<IMultiWheelFeatureItem> GetFeatureList(int reelIndex)
        {
            // Maps each data item of the reel to the configured feature whose FeatureValue equals
            // the item's Type. First throws InvalidOperationException when no configured feature
            // matches.
            return _provider.CurrentSet.Where(x => x.Reel == reelIndex)
                                  .Select(GetFeatureByDataItem)
                                  .ToList();
        }

        private IMultiWheelFeatureItem GetFeatureByDataItem(WheelFeatureDataItem item)
        {
            return _featureConfig.Features.First(x => x.FeatureValue == item.Type);
        }

        #region Spin override
        private void OnSpinStart()
        {
            // Clears the previous spin's reel animations and win actions before the new request
            // runs.
            _controller.StopAnimations();
			_actionActivator.Stop();
		}

		private void OnMakeRequest(SpinResponse current, SpinResponse previous)
		{
			// A null response leaves the flags and results from the previous request untouched.
			if (current == null)
			{
				return;
			}

			try
			{
				// SetPanelAnticipation checks this token and throws if the stage is already
				// cancelled. The catch below swallows that, and the later steps, including
				// nudging, are then skipped.
				var token = _stageHolder.CurrentStage.StageCancellationToken;

				// Results of a previous request are replaced; the list is also emptied once the win
				// results have been processed, or on dispose.
				_featureResults.Clear();
				_featureResults.AddRange(_featureDetector.DetectFeatures(current));
				_isMultiplierMaximized = IsNeedToMaximizeMultiplier();
				// Read by OnReelStopped to decide whether the full-stack sound plays.
				_bigWin = IsWinAmountBigEnough(current);

				var reelsAnticipation = current.GetReelAnticipationFeature();
				_isAnticipated = IsNeedShowAnticipation(reelsAnticipation);
				if (_isAnticipated)
				{
					SetPanelAnticipation(true, token);
				}

				// RunPresentation is async void and is not awaited, so nudging below runs while
				// the presentation is still in progress.
				var showPresentation = reelsAnticipation.Any(x => x.Type == AnticipationMode.Dynamic);
				if (showPresentation)
				{
					MachineEnvironment.EventAggregator.SendMessage<Slot205Events.AnimationOnSpinStarted>();
					RunPresentation(reelsAnticipation, token);
				}

				if (showPresentation || _isAnticipated)
				{
					MachineEnvironment.EventAggregator.SendMessage<Slot205Events.LongSpinRequested>();
				}

				var nudgedReels = reelsAnticipation.Where(x => x.Type == AnticipationMode.NudgeSymbols)
												   .Select(x => x.ReelId)
												   .ToList();

				// Each generated reel replaces the entry in the response itself, so any later
				// reader of current.ViewReels sees the nudged symbols.
				foreach (var reelId in nudgedReels)
				{
					var modifiedReel = _nudgingGenerator.Generate(current.ViewReels[reelId], reelId);
					current.ViewReels[reelId] = modifiedReel;
				}
			}
			catch (OperationCanceledException){ } // Recovery from forced spin
		}

		private bool IsNeedShowAnticipation(IList<ReelAnticipationInfo> infos)
		{
			// Any fluttering reel forces anticipation. Otherwise a roll from RandomUtils.Next(100)
			// below BugShakeProbability shows it: with a probability of 30, a roll of 29 shows it
			// and a roll of 30 does not.
			var flutter = infos.Any(x => x.Flutter);
			if (flutter)
			{
				return true;
			}

			var probability = RandomUtils.Next(100);
			return probability < _slotConfig.BugShakeProbability;
		}

		private bool IsWinAmountBigEnough(SpinResponse response)
		{
			var averageBet = response.GetAverageBet();
			// Example: an average bet of 2 over 20 lines gives 40, so only a win above 80 counts
			// as big. An average bet of zero or less falls back to the bet manager's
			// TotalFeatureValue.
			var lineBet = averageBet > 0 ? averageBet * response.LinesCount : MachineEnvironment.BetManager.TotalFeatureValue;
			return response.WinAmount > lineBet * 2;
		}

		public void SetPanelAnticipation(bool enable, CancellationToken token)
        {
            // Throws before any sound or panel changes, so a cancelled stage leaves the panels as
            // they were.
            token.ThrowIfCancellationRequested();

			_controller.EnableRingSound(enable);
			for (var i = 0; i < _panels.Count; i++)
			{
				_panels[i].SetAnticipation(enable);
			}
        }

        private async Task ShowPresentationAsync(IList<ReelAnticipationInfo> infos, CancellationToken token)
        {
            var notProcessedResults = new List<RandomFeatureTriggerInfo<IMultiWheelFeatureItem>>();
            var taskList = new List<Task>();
			var animations = new List<AbstractIntervalAction>();
			var results = new Dictionary<int, Task<IRandomFeatureHolder<IMultiWheelFeatureItem>>>();

			foreach (var resultItem in _featureResults)
            {
                var containsAnyAnticipationOnTheReel =
                    infos.Any(x => x.ReelId == resultItem.Reel && x.Type == AnticipationMode.Dynamic);
                
                var isDynamicProcessing = resultItem.Line == 3 && containsAnyAnticipationOnTheReel;
                if (!isDynamicProcessing)
                {
                    notProcessedResults.Add(resultItem);
                    continue;
                }

                var triggerTask = _panels[resultItem.Reel].TriggerAsync(resultItem, token);
				results.Add(resultItem.Reel, triggerTask);
				taskList.Add(triggerTask);
				animations.Add(GetWinAction(resultItem));
			}

            // The jackpot and multiplier sound flags come only from the results triggered here;
            // the deferred ones decide the sounds in Run.
            var processedResults = _featureResults.Except(notProcessedResults).ToList();
            var isJackpot = processedResults.Any(x => Slot205Constants.JackpotIds.ContainsKey(x.Feature.FeatureValue));
            var isMultiplier = processedResults.Any(x => !Slot205Constants.JackpotIds.ContainsKey(x.Feature.FeatureValue));

            try
            {
                await ProcessWinResults(animations, taskList, results, token, isJackpot, isMultiplier);
                token.ThrowIfCancellationRequested();
            }
            finally
            {
                // Rebuilding the list keeps only the unplayed results, so Run does not trigger the
                // same wheel twice. ProcessWinResults may already have cleared it, which is why it is
                // refilled here.
                _featureResults.Clear();
                _featureResults.AddRange(notProcessedResults);
            }
		}

        /// <summary>
        /// Nobody awaits this method, so cancellation from a forced spin is absorbed here rather
        /// than escaping the async void.
        /// </summary>
        private async void RunPresentation(IList<ReelAnticipationInfo> infos, CancellationToken token)
        {
            try
            {
                await ShowPresentationAsync(infos, token);
            }
            catch (OperationCanceledException) { } // Recovery from forced spin
        }

        /// <summary>
        /// Rebuilds every panel from the provider's current set for its reel index.
        /// </summary>
        public void Synchronize(IList<WheelFeatureDataItem> data)
        {
            for (var i = 0; i < _panels.Count; i++)
            {
                _panels[i].Update(GetFeatureList(i));
            }
        }

		/// <summary>
		/// The AddRef and the Release in finally keep the awaiter held until the triggers and
		/// refills finish, or until cancellation ends them.
		/// </summary>
		public async void Run(Awaiter<bool> awaiter)
		{
			try
			{
				var token = _stageHolder.CurrentStage.StageCancellationToken;

                awaiter.AddRef();
				// Turns off the ring sound and panel anticipation that OnMakeRequest switched on
				// for this spin.
				if (_isAnticipated)
				{
					SetPanelAnticipation(false, token);
				}

				var taskList = new List<Task>();
				var animations = new List<AbstractIntervalAction>();
				var results = new Dictionary<int, Task<IRandomFeatureHolder<IMultiWheelFeatureItem>>>();

				// After a presentation, this holds only the results it did not play. An empty list
				// makes ProcessWinResults return at once.
				foreach (var resultItem in _featureResults)
				{
					var triggerTask = _panels[resultItem.Reel].TriggerAsync(resultItem, token);
					results.Add(resultItem.Reel, triggerTask);
					taskList.Add(triggerTask);
					animations.Add(GetWinAction(resultItem));
				}

				var isJackpot = _featureResults.Any(x => Slot205Constants.JackpotIds.ContainsKey(x.Feature.FeatureValue));
				var isMultiplier = _featureResults.Any(x => !Slot205Constants.JackpotIds.ContainsKey(x.Feature.FeatureValue));

				await ProcessWinResults(animations, taskList, results, token, isJackpot, isMultiplier);
			}
			catch (OperationCanceledException){ } // Recovery from forced spin
			finally
            {
                awaiter.Release();
            }
        }
        #endregion

        private void OnReelStopped(int reelIndex)
        {
            if (_bigWin && _featureResults.Any(x => x.Reel == reelIndex && x.Line == 3))
            {
                _controller.PlayFullStackSound();
            }
        }

        private AbstractIntervalAction GetWinAction(RandomFeatureTriggerInfo<IMultiWheelFeatureItem> resultItem)
        {
            var isMiddle = resultItem.Line == 3 ||  resultItem.Feature.FeatureType == RandomFeatureType.Multiplier;
            var winValue = resultItem.Feature.FeatureValue;
            if (_isMultiplierMaximized && resultItem.Feature.FeatureType == RandomFeatureType.Multiplier)
            {
                winValue = 10;
            }

            var emptyAnim = new EmptyIntervalAction(isMiddle ? _slotConfig.DelayBeforeLongAnim : _slotConfig.DelayBeforeShortAnim);
			var anim = _controller.GetReelAnimAction(resultItem, winValue);
			// The delay runs first and the reel animation follows it, so animations in the
			// parallel group start at different times.
			return new SequenceInterval(emptyAnim, anim);
		}

        private bool IsNeedToMaximizeMultiplier()
        {
            // The multiplier is maximized only when the switchable feature is active, the previous
            // response had free spins, and either progress value 4 equals 5 or progress values 4
            // and 5 are both 0. Example: three previous free spins with both values 0 and the
            // feature active returns true.
            var rowIdx = CurrentResponse.GetProgressValue(4);
            var rowSpinsIdx = CurrentResponse.GetProgressValue(5);
            var isRefreshIdx = PreviousResponse.FreeSpins.Count > 0 && (rowIdx == 5 || (rowIdx == 0 && rowSpinsIdx == 0));
            return isRefreshIdx && _switchable.IsFeatureActive;
        }

        private async Task ProcessWinResults(List<AbstractIntervalAction> animations, List<Task> taskList, 
                                             Dictionary<int, Task<IRandomFeatureHolder<IMultiWheelFeatureItem>>> results, CancellationToken token, 
                                             bool isJackpot = false, bool isMultiplier = false)
        {
            // Returning here also leaves _featureResults uncleared, since the clear at the end is
            // never reached.
            if (animations.IsNullOrEmpty() || taskList.IsNullOrEmpty())
            {
                return;
            }

            if (isJackpot)
            {
                _controller.RestartJackpotSound();
            }
            
            if (isMultiplier)
            {
                if (_isMultiplierMaximized)
                {
                    _controller.RestartMaximizedSound();
                }
                else
                {
                    _controller.RestartFlySound();
                }
            }

            // The animations start before the wheel tasks are awaited, so the win lines play while
            // the wheels spin.
            _actionActivator.Action = new ParallelInterval(animations);
            _actionActivator.Start(); // Start win line animation
            await Task.WhenAll(taskList); // Waiting feature end
			token.ThrowIfCancellationRequested();
			taskList.Clear();

			// Reading Result does not block here, because WhenAll has already completed every task
			// in the dictionary.
			foreach (var resultItem in results)
			{
				_panels[resultItem.Key].Release(resultItem.Value.Result);
			}

            // Every panel is refilled from the provider's current set, including panels that had
            // no result.
            for (var i = 0; i < _panels.Count; i++)
            {
                taskList.Add(_panels[i].RefillAsync(GetFeatureList(i), token));
            }
            
            // Continues when every panel has finished refilling.
            await Task.WhenAll(taskList); // Waiting until refill won't be finished
			token.ThrowIfCancellationRequested();
			// Emptied only after a full run, so OnReelStopped and the next Run find no stale
			// results.
			_featureResults.Clear();
        }


		public override void Dispose()
		{
			// The controller is disposed and set to null, so any later call that uses it will
			// fail.
			_featureResults.Clear();
			_panels.Clear();
			_controller.Dispose();
			_controller = null;
			base.Dispose();
		}
	}

    /// <summary>
    /// Passes an empty icon mapping list to the base class and takes its feature list from the
    /// caller. GetFeatureByDataItem matches data items against that list.
    /// </summary>
    internal class Slot205WheelFeatureConfig : RandomFeatureConfig<IMultiWheelFeatureItem>
    {
        public Slot205WheelFeatureConfig(int itemsCount, int spinTurnoverCount, int maxFeatureTriggerCount, 
                                         int singleMoveDuration, int fallDuration, int holderPoolSize, 
                                         IList<IMultiWheelFeatureItem> features) :
            base(itemsCount, spinTurnoverCount, maxFeatureTriggerCount, singleMoveDuration, fallDuration, holderPoolSize, new List<RandomFeatureIconMapping<IMultiWheelFeatureItem>>())
        {
            Features = features;
        }
    }
}
