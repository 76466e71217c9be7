/*
 * Runs the multiplier reveal. Every multiplier node in the scene gets a value: one node chosen at
 * random holds the real multiplier, and the others get decoys taken from the start-game response's
 * count feature points. All nodes show, the decoys fall one at a time in random order, the win
 * event is sent, and the real node plays its win. While this runs, the winning-line icons animate
 * in a loop that stops once the win animation is done. After a configured delay, every node
 * resets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot272.Config.MegaSymbol;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol.Processor.Multiplier {
    internal class Slot272MegaSymbolMultiplierProcessor {
        private readonly ISlot272RegularConfig _regularConfig;
        private readonly ISlot272MegaSymbolConfig _megaSymbolConfig;
        private readonly IEventAggregator _eventAggregator;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IFramePulse _framePulse;

        /// <summary>
        /// These three are resolved on first use, not in the constructor, and are then kept for the
        /// processor's lifetime.
        /// </summary>
        private readonly Lazy<IReadOnlyList<int>> _multiplierValues;
        private readonly Lazy<List<Slot272MegaSymbolMultiplier>> _multipliers;
        private readonly Lazy<ReelEngine> _reelEngine;

        private const string MultiplierPattern = "multiplier{0}";

        public Slot272MegaSymbolMultiplierProcessor(ISlot272RegularConfig regularConfig,
                                                    ISlot272MegaSymbolConfig megaSymbolConfig,
                                                    IEventAggregator eventAggregator,
                                                    ISlotSceneProvider slotSceneProvider,
                                                    IResponseProvider<SpinResponse> responseProvider,
                                                    IFramePulse framePulse,
                                                    IMultiReelEngine reelEngines,
                                                    IStartGameResponseProvider startGameResponseProvider) {
            _regularConfig = regularConfig;
            _megaSymbolConfig = megaSymbolConfig;
            _eventAggregator = eventAggregator;
            _slotSceneProvider = slotSceneProvider;
            _responseProvider = responseProvider;
            _framePulse = framePulse;

            // The points are read once from the start-game response and reused for every reveal.
            _multiplierValues = new Lazy<IReadOnlyList<int>>(() => startGameResponseProvider.Response.SpinResponse.GetCountFeature().points);
            _multipliers = new Lazy<List<Slot272MegaSymbolMultiplier>>(GetMultipliers);
            _reelEngine = new Lazy<ReelEngine>(() => reelEngines.ReelEngines[_regularConfig.AnimEngineIndex]);
        }

        private List<Slot272MegaSymbolMultiplier> GetMultipliers() {
            // The nodes are taken from under the "multipliers" node by MultiplierPattern. Their
            // list order sets the index i used by ShowMultiplierAsync.
            var multiplierNodes = _slotSceneProvider.SlotScene.FindById<AbstractNode>("multipliers").FindAllByPattern<AbstractNode>(MultiplierPattern);
            return multiplierNodes
                .Select(x => new Slot272MegaSymbolMultiplier(x, _framePulse))
                .ToList();
        }

        #region Animations

        /// <summary>
        /// Returns at once when there are no win lines. Otherwise it takes the distinct icon
        /// indexes across all lines, for example lines [0,1,2] and [2,3] give [0,1,2,3].
        /// </summary>
        private async Task StartIconsAnimationAsync(CancellationToken token) {
            var winLines = _responseProvider.Current.WinLines;
            if (winLines.Count == 0) return;
            var indexes = winLines
                .SelectMany(x => x.IconsIndexes)
                .Distinct()
                .ToList();
            // The loop runs at least one round. Cancellation is checked only after a full round
            // finishes, unless an animation call itself throws on the token.
            do {
                await Task.WhenAll(indexes.Select(x => StartAnimationOnIconAsync(x, token)));
            } while (!token.IsCancellationRequested);
        }

        private Task StartAnimationOnIconAsync(int index, CancellationToken token) {
            // Maps the flat index to a reel and line using ReelCount, then animates the
            // force-stopped entity found at that cell.
            var pos = index.GetIndex(_regularConfig.ReelCount);
            var entity = _reelEngine.Value.GetForceStopedEntity(pos.Reel, pos.Line);
            return _reelEngine.Value.StartAnimationAsync(entity, string.Empty, token);
        }

        #endregion
        #region Win message

        private void SendWinMessage() {
            // The send is not awaited, so the win event goes out without holding up the reveal.
            _eventAggregator.SendMessageAsync(new SlotEvents.Win(_responseProvider.Current.WinAmount, _responseProvider.Current.FreeSpinsAmount));
        }

        #endregion
        #region Show/Win/Fall

        public async Task ShowMultiplierAsync(int multiplier, CancellationToken token) {
            // Remove drops only the first match, so a repeated value can still appear as a decoy.
            // There must be at least node count minus one decoys, or multipliers[j++] goes out of
            // range. Example: points [2,3,5,10], multiplier 5, four nodes and randomPosition 1
            // give nodes 0, 2 and 3 decoys, with node 1 showing 5.
            var multipliers = _multiplierValues.Value.Randomize().ToList();
            multipliers.Remove(multiplier);
            var randomPosition = _multipliers.Value.RandomIndex();
            // j moves forward only at decoy slots, so no decoy is skipped.
            for (int i = 0, j = 0; i < _multipliers.Value.Count; i++) {
                var value = i == randomPosition ? multiplier : multipliers[j++];
                // The values are set one node after another, each awaited before the next.
                await _multipliers.Value[i].SetMultiplierAsync(value, token);
            }

            // This source lets the method stop the icon loop itself. The linked token also stops
            // it when the caller cancels.
            using (var repeatTokenSource = new CancellationTokenSource()) {
                using (var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(token, repeatTokenSource.Token)) {
                    // Started without an await, so the icon loop runs alongside show, fall and
                    // win.
                    var iconAnimationTask = StartIconsAnimationAsync(linkedCts.Token);
                    // Show, fall and win use the caller's token, not the linked one, so stopping
                    // the icon loop does not cut them short.
                    await Task.WhenAll(_multipliers.Value.Select(x => x.ShowAsync(token)).ToList());
                    // Every node except the real one falls, in random order, each fall awaited
                    // before the next starts.
                    var itemsToFall = _multipliers.Value.Where((v, i) => i != randomPosition).Randomize().ToList();
                    foreach (var item in itemsToFall) {
                        await item.FallAsync(token);
                    }

                    SendWinMessage();
                    // Only the node at randomPosition plays its win animation.
                    await Task.WhenAll(_multipliers.Value.Where((v, i) => i == randomPosition).Select(x => x.WinAsync(token)).ToList());

                    try {
                        // Ends the icon loop and waits for it to stop. The
                        // OperationCanceledException this causes is swallowed, including one
                        // caused by the caller's token.
                        repeatTokenSource.Cancel();
                        await iconAnimationTask;
                    } catch (OperationCanceledException) {
                    }
                }
            }

            // The delay and the reset still observe the caller's token, so a caller cancellation
            // surfaces here.
            await GameTimer.Wait(_megaSymbolConfig.DelayAfterMultiplierShow, _framePulse, token);
            await Task.WhenAll(_multipliers.Value.Select(x => x.ResetAsync(token)).ToList());
        }

        #endregion
    }
}
