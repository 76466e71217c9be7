/*
 * Drives the random feature panel across spins. On each spin request it refreshes the feature set
 * from the response, queues the triggers found on the visible reels and starts the panel shift.
 * When run as a stage runner, it waits for that shift and then plays each queued trigger: it
 * triggers the feature on the panel, swaps the reel icons, broadcasts a FeatureTriggered message,
 * waits for listeners and triggers the feature itself if no listener did. The state controller
 * holds the current and previous feature sets, and the first EverySpinTurnoverCount entries count
 * as incoming while the rest stay visible. OnMakeRequest and Run rely on the launcher, substitutor
 * and panel that Initialize creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.CommonInterfaces;
using TelmeRia.Slot.Components.RandomFeature.Holder;
using TelmeRia.Slot.Components.RandomFeature.Panel;
using Monosyne.Actions.Interval;
using Monosyne.Collections;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using MinigameEngine.Core;
using Monosyne.Scene;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Monosyne.Ext.Event;
using Slots.Common.Utils;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Components.RandomFeature
{
    /// <summary>
    /// Substitutor that replaces no icons: its zero-length empty action makes the icon step of a
    /// trigger finish immediately.
    /// </summary>
    internal class NullRandomFeatureIconSubstitutor<TFeatureItem> : IRandomFeatureIconSubstitutor<TFeatureItem> where TFeatureItem : IRandomFeatureItem
    {
        public AbstractIntervalAction GetSubstituteIconAction(RandomFeatureTriggerInfo<TFeatureItem> info, SpinResult current)
        {
            return new EmptyIntervalAction(0);
        }
    }

    internal class RandomFeatureComponent<TFeatureItem> : SlotComponent, IRunnerComponent where TFeatureItem : IRandomFeatureItem
    {
        protected readonly RandomFeatureConfig<TFeatureItem> _featureConfig;
        protected readonly IStateController<TFeatureItem> _stateController;
        protected IRandomFeaturePanel<TFeatureItem> _panel;
        protected readonly IRandomFeatureDetector<TFeatureItem> _featureDetector;
        private IRandomFeatureIconSubstitutor<TFeatureItem> _iconSubstitutor;
        /// <summary>
        /// Shift started by the latest accepted spin request, which Run awaits before triggering; a
        /// request refused by IsShiftAllowed leaves the earlier task in place.
        /// </summary>
        protected Task _panelShiftTask;
        protected ActionLauncher _actionLauncher;
        protected readonly IRandomFeatureHolderFactory<TFeatureItem> _holderFactory;
        protected readonly IStageHolder _stageHolder;

        /// <summary>
        /// Triggers from accepted spins, taken from the front by Run; it is cleared only on
        /// cancellation, so results of several requests pile up if Run does not consume them in
        /// between.
        /// </summary>
        protected readonly List<RandomFeatureTriggerInfo<TFeatureItem>> _currentSpinFeatureResults =
            new List<RandomFeatureTriggerInfo<TFeatureItem>>();

        public RandomFeatureComponent(
            RandomFeatureConfig<TFeatureItem> config,
            IRandomFeatureDetector<TFeatureItem> detector,
            IStateController<TFeatureItem> stateController,
            IRandomFeatureHolderFactory<TFeatureItem> holderFactory,
            IStageHolder stageHolder
        )
        {
            _featureConfig = config;
            _featureDetector = detector;
            _stateController = stateController;
            _holderFactory = holderFactory;
            _stageHolder = stageHolder;
        }

        public override void Initialize()
        {
            base.Initialize();

            // The launcher plays interval actions on the game's frame pulse and is bound to the
            // machine's cancellation source; the panel and the icon swap both run through it.
            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse, MachineEnvironment.CancellationTokenSource);

            _iconSubstitutor = GetIconSubstitutor();
            // Loaded from the start-game response before the panel is built, so the panel starts
            // from that response's feature set.
            UpdateFeatures(MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse);

            _panel = CreatePanel();
            _panel.Initialize(GetVisibleFeatures());
        }

        protected virtual IRandomFeaturePanel<TFeatureItem> CreatePanel()
        {
            return new RandomFeaturePanel<TFeatureItem>(MachineEnvironment.ReelEngine, MachineEnvironment.GameScene, _actionLauncher, _featureConfig,
                _holderFactory);
        }

        protected virtual IRandomFeatureIconSubstitutor<TFeatureItem> GetIconSubstitutor()
        {
            return new RandomFeatureIconSubstitutor<TFeatureItem>(_featureConfig, MachineEnvironment.ReelEngine);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
        }

        public override void Unsubscribe()
        {
            GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;
            base.Unsubscribe();
        }

        /// <summary>
        /// Shifting is allowed on the first request and whenever the previous response has a respin
        /// count of zero, so the panel stays put while respins continue.
        /// </summary>
        protected virtual bool IsShiftAllowed => PreviousResponse == null || PreviousResponse.ReSpinCount == 0;

        /// <summary>
        /// The order matters: the feature state is updated before the incoming features are read
        /// from PreviousSet, and detected triggers are appended to any still queued.
        /// </summary>
        protected virtual void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            if (!IsShiftAllowed)
            {
                return;
            }

            // Обновление состояния, связанного с новыми значениями, выпавшими в спине
            UpdateFeatures(current);
            _currentSpinFeatureResults.AddRange(_featureDetector.DetectFeatures(current));

            // Only the first EverySpinTurnoverCount items of the previous set come in; for
            // example, with 2, a previous set A,B,C,D gives A,B.
            _panelShiftTask = _panel.ShiftAsync(GetIncomingFeatures());
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            try
            {
                // The token comes from the current stage, so ending the stage stops the loop at
                // the panel trigger, the check after the icon swap and the refill.
                CancellationToken token = _stageHolder.CurrentStage.StageCancellationToken;

                // The stage awaiter is held until the finally block releases it, on success,
                // cancellation or any other exception.
                awaiter.AddRef();

                if (_panelShiftTask != null)
                {
                    await _panelShiftTask;
                }

                // Triggers play one at a time in detection order (reel by reel, then row by row),
                // and each is removed from the queue before it plays.
                while (_currentSpinFeatureResults.Count > 0)
                {
                    RandomFeatureTriggerInfo<TFeatureItem> resultItem = _currentSpinFeatureResults[0];
                    _currentSpinFeatureResults.RemoveAt(0);

                    //  Тригерим во view модели
                    IRandomFeatureHolder<TFeatureItem> featureHolder = await _panel.TriggerAsync(resultItem, token);

                    await SubstituteIconsAsync(resultItem, featureHolder);

                    // Checked after the icon swap; a cancelled stage skips releasing the holder,
                    // the message and the fallback trigger, and the catch below drops the rest of
                    // the queue.
                    token.ThrowIfCancellationRequested();

                    _panel.Release(featureHolder);

                    // The awaiter is referenced before the message is sent and released after
                    // SendMessage returns; Run then waits on its task, so listeners can keep it
                    // open while they handle the feature.
                    Awaiter<bool> eventAwaiter = new Awaiter<bool>(false);
                    eventAwaiter.AddRef();
                    RandomFeatureEvents.FeatureTriggered<TFeatureItem> eventData = new RandomFeatureEvents.FeatureTriggered<TFeatureItem>(resultItem, eventAwaiter);
                    MachineEnvironment.EventAggregator.SendMessage(eventData);
                    eventAwaiter.Release();

                    await eventAwaiter.Task;

                    // Если feature в слушающих событие компонентах, то его тригерит компонент.
                    // Иначе подтригериваем здесь.
                    if (!resultItem.IsFeatureTriggered)
                    {
                        await resultItem.TriggerAsync();
                    }

                }

                // Пересоздание панели, после того, как закончилась серия тригеров, что выпали в спине
                await _panel.RefillAsync(GetVisibleFeatures(), token);
            }
            catch (OperationCanceledException)
            {
                // Queued triggers are dropped so a cancelled series does not carry into the next
                // Run.
                _currentSpinFeatureResults.Clear();
            }
            finally
            {
                awaiter.Release();
            }
        }

        protected void UpdateFeatures(SpinResponse response)
        {
            _stateController.UpdateAsync(GetFeatureList(response), CancellationToken.None);
        }

        protected virtual IList<TFeatureItem> GetFeatureList(SpinResponse response)
        {
            // Maps each feature type in the response to the first configured feature with that
            // type, keeping the response order and any duplicates; First throws if a type has no
            // configured feature.
            return response.GetRandomFeature().Select(i => _featureConfig.Features.First(f => f.FeatureType == i)).ToList();
        }

        protected virtual Task SubstituteIconsAsync(RandomFeatureTriggerInfo<TFeatureItem> info, IRandomFeatureHolder<TFeatureItem> holder)
        {
            // The holder's change animation and the reel icon substitution run side by side, and
            // the returned task ends when both have finished.
            ParallelInterval action = new ParallelInterval(
                holder.ChangeFeatureAndWait(info.Feature),
                _iconSubstitutor.GetSubstituteIconAction(info, MachineEnvironment.ResponseWrapper.SpinResult)
                );

            return _actionLauncher.StartActionAsync(action);
        }

        protected virtual IList<TFeatureItem> GetIncomingFeatures()
        {
            return _stateController.PreviousSet.Take(_featureConfig.EverySpinTurnoverCount).ToList();
        }

        protected virtual IList<TFeatureItem> GetVisibleFeatures()
        {
            // The visible part is the current set without its first EverySpinTurnoverCount items;
            // for example, with 2, A,B,C,D,E shows C,D,E.
            return _stateController.CurrentSet.Skip(_featureConfig.EverySpinTurnoverCount).ToList();
        }
    }
}
