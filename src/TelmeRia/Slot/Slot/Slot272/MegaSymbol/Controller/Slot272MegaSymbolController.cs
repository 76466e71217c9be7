/*
 * Drives the mega symbol feature through a spin: staggered spins, staggered stops, the win step
 * and an optional multiplier. The spread icons of the current spin response feed the spin, stop
 * and win processors. The condition provider decides whether the feature and its multiplier apply.
 * WinAsync clears the stop processor's symbols, while RemoveReplacedIcons clears the win
 * processor's symbols separately.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Controller;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.BackgroundChanger;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Control;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Processor;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Processor.Multiplier;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.RandomProvider;
using Monosyne;
using Slots.Common.API.Model.Machine.Features;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol.Controller
{
    internal class Slot272MegaSymbolController : ISlot272MegaSymbolController
    {
        private readonly IConditionProvider _conditionProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot272MegaSymbolSpinProcessor _spinProcessor;
        private readonly Slot272MegaSymbolStopProcessor _stopProcessor;
        private readonly Slot272MegaSymbolWinProcessor _winProcessor;
        private readonly Slot272MegaSymbolMultiplierProcessor _multiplierProcessor;
        private readonly Slot272MegaSymbolRandomProvider _randomProvider;
        private readonly Slot272MegaSymbolBackgroundChanger _backgroundChanger;
        private readonly IFramePulse _framePulse;

        public Slot272MegaSymbolController(IConditionProvider conditionProvider, 
            IResponseProvider<SpinResponse> responseProvider,
            Slot272MegaSymbolSpinProcessor spinProcessor, 
            Slot272MegaSymbolStopProcessor stopProcessor,
            Slot272MegaSymbolWinProcessor winProcessor,
            Slot272MegaSymbolMultiplierProcessor multiplierProcessor,
            Slot272MegaSymbolRandomProvider randomProvider,
            Slot272MegaSymbolBackgroundChanger backgroundChanger,
            IFramePulse framePulse)
        {
            _conditionProvider = conditionProvider;
            _responseProvider = responseProvider;
            _spinProcessor = spinProcessor;
            _stopProcessor = stopProcessor;
            _winProcessor = winProcessor;
            _multiplierProcessor = multiplierProcessor;
            _randomProvider = randomProvider;
            _backgroundChanger = backgroundChanger;
            _framePulse = framePulse;
        }

        public Task InitializeAsync(System.Threading.CancellationToken token)
        {
            return _spinProcessor.InitializeAsync(token);
        }

        /// <summary>
        /// Looks up the condition by its string key and checks it against the current and previous
        /// responses.
        /// </summary>
        public bool IsFeatureActive()
        {
            return _conditionProvider.GetCondition<IResponseCondition<SpinResponse>>("IsMegaSymbol")
                .IsSatisfied(_responseProvider.Current, _responseProvider.Previous);
        }

        private bool IsMultiplierActive()
        {
            return _conditionProvider.GetCondition<IResponseCondition<SpinResponse>>("IsMegaSymbolMultiplier")
                    .IsSatisfied(_responseProvider.Current, _responseProvider.Previous);
        }

        public void RemoveReplacedIcons()
        {
            _winProcessor.RemoveAll();
        }

        /// <summary>
        /// Starts one delayed spin per step until the running delay reaches time, reading
        /// RandomSpinDelay again at each step. With time 500 and steps of 200, spins start at 0,
        /// 200 and 400. A time of zero or less starts no spins, and the returned task is already
        /// complete.
        /// </summary>
        public Task SpinAsync(int time, System.Threading.CancellationToken token)
        {
            int delay = 0;
            var tasks = new List<Task>();
            IList<SpreadIconsItem> si = _responseProvider.Current.GetSpreadIconsFeature();
            while (delay < time)
            {
                tasks.Add(_spinProcessor.SpinWithDelayAsync(si, delay, token));

                delay += _randomProvider.RandomSpinDelay;
            }
            return Task.WhenAll(tasks);
        }

        public async Task StopAsync(int delay, System.Threading.CancellationToken token)
        {
            // The stop stagger is counted from the end of this wait.
            await GameTimer.Wait(delay, _framePulse, token);
            await StopInternalAsync(token);
        }

        /// <summary>
        /// Stops the spread icons in response order, the first at delay 0 and each next one
        /// RandomStopDelay later. The task completes when the last stop ends.
        /// </summary>
        private Task StopInternalAsync(System.Threading.CancellationToken token)
        {
            int delay = 0;
            var tasks = new List<Task>();
            foreach (var spreadIcon in _responseProvider.Current.GetSpreadIconsFeature())
            {
                tasks.Add(_stopProcessor.StopWithDelayAsync(spreadIcon, delay, token));
                delay += _randomProvider.RandomStopDelay;
            }
            return Task.WhenAll(tasks);
        }

        public async Task WinAsync(System.Threading.CancellationToken token)
        {
            var spreadIcons = _responseProvider.Current.GetSpreadIconsFeature();
            // The stop symbols' win animation and their replacement by win symbols run together.
            // The stop symbols are removed only after both finish.
            await Task.WhenAll(_stopProcessor.WinAsync(token), _winProcessor.ReplaceAsync(spreadIcons, token));
            _stopProcessor.RemoveAll();
        }

        public async Task PlayMultiplierAsync(System.Threading.CancellationToken token)
        {
            // Both conditions must hold, or nothing plays. The background switch is awaited first,
            // so the multiplier appears only after the backdrop has changed.
            if (!IsFeatureActive() || !IsMultiplierActive()) { return; }
            await _backgroundChanger.ChangeToMegaSymbolMultiplierAsync(token);
            await _multiplierProcessor.ShowMultiplierAsync((int)_responseProvider.Current.RandomEventMultiplier, token);
        }
    }
}
