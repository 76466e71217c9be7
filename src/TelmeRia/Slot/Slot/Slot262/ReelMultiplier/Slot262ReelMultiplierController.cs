/*
 * Keeps one multiplier per reel, read from the progress items of the latest spin response for the
 * current bet and feature bet, and turns multiplier icons on the reels into animation sequences.
 * In the base game, each active multiplier icon gets a preloaded fly object that animates from its
 * cell, updates its reel's multiplier part-way through, and swaps the icon for a substitute
 * entity. In free spins, multiplier icons on allowed reels apply the reel's multiplier to cash
 * icons. LoadRegularMultipliersObjectsAsync must have loaded at least as many fly objects as there
 * are active icons on the reels before GetRegularMultiplierAnimation runs.
 */
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot212;
using TelmeRia.Slot.Slot.Slot262.ReelMultiplier.Ui;
using TelmeRia.Slot.Slot.Slot262.Sounds;
using Index = Monosyne.Entities.Index;

namespace TelmeRia.Slot.Slot.Slot262.ReelMultiplier
{
    internal class Slot262ReelMultiplierController : ISlot262ReelMultiplierController, ISlot262ReelMultiplierMonitor, IDisposable
    {
        private readonly ISlot262MultipliersConfig _config;
        private readonly FeatureBetFeatureManager _betManager;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ICashIconsController _cashIconsController;
        private readonly SlotUiControlFactory _uiControlFactory;
        private readonly IMultiReelEngine _multiReelEngine;
        private readonly IEventAggregator _eventAggregator;
        private readonly IStageHolder _stageHolder;
        private readonly ISlot262SoundProvider _soundProvider;
        /// <summary>
        /// Holds one multiplier view per reel of the configured engine and is built by
        /// GetMultipliers on first access. The index-based updates below rely on list positions
        /// matching reel indexes.
        /// </summary>
        private readonly Lazy<IList<ISlot262Multiplier>> _multipliers;
        /// <summary>
        /// Fly objects filled by LoadRegularMultipliersObjectsAsync. Every regular animation uses
        /// them in order from index 0, one per active icon, and hides each one again after its fly.
        /// </summary>
        private readonly IList<Slot262RegularMultiplierUiControl> _multipliersObjects = new List<Slot262RegularMultiplierUiControl>();
        /// <summary>
        /// Cancelled on Dispose so that pending fly object loads stop.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// These are resolved on first use rather than in the constructor; the engine is chosen by
        /// the config's EngineIndex.
        /// </summary>
        private Lazy<ReelEngine> _reelEngine;
        private Lazy<AbstractNode> _multipliersHolder;
        private Lazy<AbstractNode> _disableAnimation;

        /// <summary>
        /// Uses the current spin response, falling back to the start-game response's spin while
        /// Current is null.
        /// </summary>
        private SpinResponse LastSpinResponse => _responseProvider.Current ?? _startGameResponseProvider.Response.SpinResponse;
        /// <summary>
        /// Reels with an index above this value are treated as locked by the feature bet.
        /// </summary>
        private int LastAllowedReel => _betManager.FeatureBetId;
        /// <summary>
        /// True when the latest view reels contain any regular active multiplier icon.
        /// </summary>
        public bool IsMultiplierIconsExist => GetMultiplierIcons(LastSpinResponse, _config.RegularActiveMultiplierIcons).Any();

        public Slot262ReelMultiplierController(
            ISlot262MultipliersConfig config,
            FeatureBetFeatureManager betManager,
            ISlotSceneProvider slotSceneProvider,
            IStartGameResponseProvider startGameResponseProvider,
            IResponseProvider<SpinResponse> responseProvider,
            ICashIconsController cashIconsController,
            SlotUiControlFactory uiControlFactory,
            IMultiReelEngine multiReelEngine,
            IEventAggregator eventAggregator,
            IStageHolder stageHolder,
            ISlot262SoundProvider soundProvider)
        {
            _config = config;
            _betManager = betManager;
            _slotSceneProvider = slotSceneProvider;
            _startGameResponseProvider = startGameResponseProvider;
            _responseProvider = responseProvider;
            _cashIconsController = cashIconsController;
            _uiControlFactory = uiControlFactory;
            _multiReelEngine = multiReelEngine;
            _eventAggregator = eventAggregator;
            _stageHolder = stageHolder;
            _soundProvider = soundProvider;
            _multipliers = new Lazy<IList<ISlot262Multiplier>>(GetMultipliers);
            _reelEngine = new Lazy<ReelEngine>(() => _multiReelEngine.ReelEngines[config.EngineIndex]);
            _multipliersHolder =
                new Lazy<AbstractNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>("feature_bet_anim_holder"));
            _disableAnimation =
                new Lazy<AbstractNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>("activate_feature_bet_txt"));
        }

        /// <summary>
        /// Loads count objects one after another, adds each one hidden under the feature bet holder
        /// node, and appends them to the list. A second call adds more objects instead of replacing
        /// the first ones.
        /// </summary>
        public async Task LoadRegularMultipliersObjectsAsync(int count)
        {
            for (int reel = 0;  reel < count; reel++)
            {
                var ui = await LoadRegularMultiplierFlyObjectAsync();
                ui.Hidden = true;
                _multipliersObjects.Add(ui);
            }
        }

        private IList<ISlot262Multiplier> GetMultipliers()
        {
            // The reel count comes from the engine config, so the first access to _multipliers
            // also resolves the reel engine.
            int reelsNumber = _reelEngine.Value.ReelConfig.ReelCount;

            return Enumerable.Range(0, reelsNumber).Select(x => CreateMultiplier(x)).ToList();
        }

        /// <summary>
        /// Overridable factory for a reel's multiplier view; it receives the scene, the reel index
        /// and the config's state-by-multiplier table.
        /// </summary>
        protected virtual ISlot262Multiplier CreateMultiplier(int reel)
        {
            return new Slot262Multiplier(_slotSceneProvider.SlotScene, reel, _config.StateByMultiplier);
        }

        public void UpdateMultipliers()
        {
            for (int i = 0; i < _multipliers.Value.Count; i++)
            {
                UpdateMultiplierForReel(i);
            }
        }

        public void UpdateMultipliersState()
        {
            for (int i = 0; i < _multipliers.Value.Count; i++)
            {
                UpdateMultiplierStateForReel(i);
            }
        }

        /// <summary>
        /// Sets values for every reel first, then states for every reel.
        /// </summary>
        public void UpdateAll()
        {
            UpdateMultipliers();
            UpdateMultipliersState();
        }

        public void UpdateMultiplierForReel(int reel)
        {
            int multiplier = GetMultiplierForReel(reel);
            _multipliers.Value[reel].SetMultiplier(multiplier);
        }

        public void UpdateMultiplierStateForReel(int reel)
        {
            // Posts the locked-reels text event, for example "reels_txt_2" when FeatureBetId is 2,
            // once per updated reel, then passes LastAllowedReel to that reel's view.
            _disableAnimation.Value.PostStateMachineEvent("reels_txt_" + LastAllowedReel);
            _multipliers.Value[reel].UpdateState(LastAllowedReel);
        }

        public void UpdateAllForReel(int reel)
        {
            UpdateMultiplierForReel(reel);
            UpdateMultiplierStateForReel(reel);
        }

        /// <summary>
        /// Finds the progress item whose progressId is the reel, whose id is the bet id and whose
        /// featureBet matches; if there is none, the multiplier is 1. For example, bet 5, feature
        /// bet 3 and reel 2 read the item with progressId 2, id 5 and featureBet 3.
        /// </summary>
        private int GetMultiplier(SpinResponse response, int reel, int betId, int featureBet)
        {
            ProgressItem progressItem = response.GetProgressFeature()
                .FirstOrDefault(x => x.progressId == reel && x.id == betId && x.featureBet == featureBet);
            return progressItem?.value ?? 1;
        }

        public int GetMultiplierForReel(int reel, bool isLastReSpin = false)
        {
            var betId = _betManager.BetId;
            var featureBet = _betManager.FeatureBetValue;
            // With isLastReSpin set, the value comes from the provider's Previous response instead
            // of the latest one; the free spins animation passes its isLastFreeSpin flag here.
            var response = isLastReSpin ? _responseProvider.Previous : LastSpinResponse;
            return GetMultiplier(response, reel, betId, featureBet);
        }

        private AbstractIntervalAction GetFreeSpinsMultiplierAnimation(int reel, int line)
        {
            return _multipliers.Value[reel].GetFreeSpinsMultiplierAnimation(line);
        }

        public AbstractIntervalAction GetReSpinsMultiplierAnimation(int reel)
        {
            return _multipliers.Value[reel].GetReSpinsMultiplierAnimation();
        }

        private async Task<Slot262RegularMultiplierUiControl> LoadRegularMultiplierFlyObjectAsync()
        {
            Slot262RegularMultiplierUiControl ui = await _uiControlFactory.CreateAndInitializeAsync<Slot262RegularMultiplierUiControl>(_cancellationTokenSource.Token);
            _multipliersHolder.Value.AddChild(ui);
            return ui;
        }

        private Vector2D GetPositionInReels(ReelEngine engine, int reelIndex, int lineIndex)
        {
            return new Vector2D(
                engine.ReelConfig.SymbolSize.X * reelIndex,
                engine.ReelConfig.SymbolSize.Y * lineIndex);
        }

        /// <summary>
        /// Scans columns in reel order and lines within each column, and records every cell whose
        /// icon is in iconsList.
        /// </summary>
        private List<IconIndex> GetMultiplierIcons(SpinResponse response, IList<int> iconsList)
        {
            var viewReels = response.ViewReels;
            List<IconIndex> multiplierIcons = new List<IconIndex>();

            for (int reelIndex = 0; reelIndex < viewReels.Count; reelIndex++)
            {
                List<int> column = viewReels[reelIndex];
                for (int lineIndex = 0; lineIndex < column.Count; lineIndex++)
                {
                    int icon = column[lineIndex];
                    if (iconsList.Contains(icon))
                        multiplierIcons.Add(new IconIndex(reelIndex, lineIndex, icon));
                }
            }

            return multiplierIcons;
        }

        public AbstractIntervalAction GetRegularMultiplierAnimation()
        {
            List<IconIndex> bonusIcons = GetMultiplierIcons(LastSpinResponse, _config.RegularActiveMultiplierIcons);
            // With no active icons, only the multiplier values are refreshed; the state update and
            // the feature bet enable message are skipped.
            if (bonusIcons.Count == 0)
                return new FuncIntervalAction(() => UpdateMultipliers(), true);

            List<AbstractIntervalAction> commonActions = new List<AbstractIntervalAction>();
            // Groups are played one after another in reel order, while the icons on one reel fly
            // in parallel with a single fly sound.
            var reels = bonusIcons
                .GroupBy(x => x.Reel)
                .OrderBy(x => x.First().Reel);
            int index = 0;
            foreach (var reel in reels)
            {
                List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
                foreach (IconIndex icon in reel)
                {
                    // index keeps counting across reels, so the n-th active icon of the spin uses
                    // the n-th fly object; the list must hold at least that many objects.
                    var ui = _multipliersObjects[index++];

                    AbstractIntervalAction animation = ui.GetAnimation(icon.Line);
                    ui.TransformModel.Position = GetPositionInReels(_reelEngine.Value, icon.Reel, icon.Line);

                    // Shows the object, then runs three things together: the fly animation, the
                    // cell substitution, and, after the animation's duration divided by
                    // MultiplierAnimationDelayDivider, a value and state update for that reel. For
                    // example, a 900 ms animation with divider 3 updates at 300 ms. The object is
                    // hidden once all three finish.
                    actions.Add(new SequenceInterval(
                        new FuncIntervalAction(() => ui.Hidden = false, true),
                        new ParallelInterval(
                            new SequenceInterval(
                                new DelayAction((int)(animation.DurationInMilliseconds / _config.MultiplierAnimationDelayDivider)),
                                new FuncIntervalAction(() => UpdateAllForReel(icon.Reel), true)),
                            animation,
                            GetSubstituteAction(icon)),
                        new FuncIntervalAction(() => ui.Hidden = true, true)));
                }

                actions.Add(_soundProvider.MultiplierFlyBaseGameSound);
                commonActions.Add(new ParallelInterval(actions));
            }

            // After all reels have played, every multiplier is refreshed and the feature bet is
            // re-enabled; the message send is not awaited.
            commonActions.Add(new FuncIntervalAction(() => UpdateAll(), true));
            commonActions.Add(new FuncIntervalAction(() =>
            {
                _eventAggregator.SendMessageAsync(new FeatureBetEvents.Enable(true));
            }, true));
            return new SequenceInterval(commonActions);
        }

        public AbstractIntervalAction GetFreeSpinsMultiplierAnimation(bool isLastFreeSpin)
        {
            // Only free spins multiplier icons on reels up to LastAllowedReel count; icons on
            // locked reels are dropped.
            var bonusIcons = GetMultiplierIcons(LastSpinResponse, _config.FreeSpinsMultiplierIcons).Where(x => x.Reel <= LastAllowedReel).ToList();
            if (bonusIcons.Count == 0)
                return new EmptyIntervalAction(0);

            List<AbstractIntervalAction> commonActions = new List<AbstractIntervalAction>();
            var reels = bonusIcons
                .GroupBy(x => x.Reel)
                .OrderBy(x => x.First().Reel);
            foreach (var reel in reels)
            {
                int lastReel = reel.Key;
                int multiplier = GetMultiplierForReel(lastReel, isLastFreeSpin); 

                // A reel whose multiplier is 1, or which has no progress item, adds no action. If
                // no reel qualifies, an empty action is returned.
                if (multiplier > 1)
                {
                    var actions = new List<AbstractIntervalAction>();
                    foreach (var icon in reel)
                    {
                        AbstractIntervalAction animation = GetFreeSpinsMultiplierAnimation(lastReel, icon.Line);
                        actions.Add(animation);
                    }

                    actions.Add(_soundProvider.MultiplierFlySound);

                    var parallelInterval = new ParallelInterval(actions);

                    // The bet and the distinct drawable indexes of this reel's icons are captured
                    // when the animation is built, not when it plays.
                    long bet = _betManager.TotalFeatureValue;
                    var items = reel.Select(x => x.DrawableIndex).Distinct().ToList();
                    // The multiplier is passed to the cash icons controller partway through the
                    // reel's combined fly animations, at their duration divided by
                    // MultiplierAnimationDelayDivider, and the multiplier sound follows.
                    var toCashAction = new ParallelInterval(
                        parallelInterval,
                        new SequenceInterval(
                            new DelayAction((int)(parallelInterval.DurationInMilliseconds / _config.MultiplierAnimationDelayDivider)),
                            new FuncIntervalAction(() => _cashIconsController.ApplyMultiplier(items, bet, multiplier), true),
                            _soundProvider.MultiplierSound));

                    commonActions.Add(toCashAction);
                }
            }
            if (commonActions.Count == 0)
                return new EmptyIntervalAction(0);

            return new SequenceInterval(commonActions);
        }

        public AbstractIntervalAction GetMultiplierResetAnimation()
        {
            // Only reels up to LastAllowedReel play a reset animation. These run in parallel with
            // a full refresh and the reset sound.
            List<AbstractIntervalAction> actions = _multipliers.Value.Where((v, i) => i <= LastAllowedReel).Select(x => x.GetMultiplierResetAnimation()).ToList();
            actions.Add(new FuncIntervalAction(UpdateAll, true));

            actions.Add(_soundProvider.MultiplierResetSound);
            return new ParallelInterval(actions);
        }

        /// <summary>
        /// Swaps the stopped icon at the cell for MultiplierSubstituteIcon, both as a substitute
        /// entity and on the force-stopped entity's drawable index. After SubstituteRemoveDelay, it
        /// removes every entity that carries the substitute marker anywhere in the engine, not just
        /// in this cell.
        /// </summary>
        private AbstractIntervalAction GetSubstituteAction(IconIndex icon)
        {
            int drawId = _reelEngine.Value.GetStopedIconIndex(icon.Reel, icon.Line);
            Index drawableIndex = _reelEngine.Value.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            FuncIntervalAction substitute = new FuncIntervalAction(() =>
            {
                int iconIndex = _config.MultiplierSubstituteIcon;
                _reelEngine.Value.SubstituteEntity(icon.Reel, icon.Line, drawId, iconIndex);
                _reelEngine.Value.GetForceStopedEntity(icon.Reel, icon.Line).Set(drawableIndex, iconIndex);
            }, true);

            return new SequenceInterval(
                substitute,
                new DelayAction(_config.SubstituteRemoveDelay),
                new FuncIntervalAction(() => _reelEngine.Value.EntitiesEngine.RemoveEntitiesByFilter(
                    SubstituteSystem.SubstituteMarker), true));
        }

        /// <summary>
        /// The token source is disposed right after it is cancelled, so
        /// LoadRegularMultipliersObjectsAsync must not run after Dispose.
        /// </summary>
        public void Dispose()
        {
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource.Dispose();
        }
    }
}
