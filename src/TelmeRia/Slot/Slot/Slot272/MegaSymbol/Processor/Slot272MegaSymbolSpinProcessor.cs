/*
 * Keeps a pool of spinning mega symbol controls for each configured size and plays one randomized
 * spin at a time from it. The constructor creates an empty queue for each size key in
 * MegaSymbolSizeAndProbability. InitializeAsync fills each queue with MegaSymbolPreloadedCount
 * symbols made by the factory. SpinWithDelayAsync waits, draws a size, and takes a symbol from
 * that queue, creating one first if the queue is empty. It then sets the symbol's reel, speed and
 * icon at random, spins it and puts it back. Every created symbol is attached once to the holder
 * node, and this class never detaches it; the queues only track which symbols are free.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot272.Config.MegaSymbol;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Control;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Factory;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.RandomProvider;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine.Features;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol.Processor
{
    internal class Slot272MegaSymbolSpinProcessor
    {
        private readonly ISlot272MegaSymbolConfig _megaSymbolConfig;
        private readonly Slot272MegaSymbolFactory _megaSymbolFactory;
        private readonly Slot272MegaSymbolRandomProvider _randomProvider;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IFramePulse _framePulse;

        /// <summary>
        /// Resolved on first use, so the scene lookup runs when the first symbol is added, not at
        /// construction.
        /// </summary>
        private readonly Lazy<AbstractNode> _megaSymbolHolder;
        /// <summary>
        /// The keys are the same size keys the random provider draws from, so every size it can
        /// return has a queue; a size outside them would make the queue helpers throw
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<int, Queue<Slot272MegaSymbolControlSpin>> _megaSymbols = new Dictionary<int, Queue<Slot272MegaSymbolControlSpin>>();

        public Slot272MegaSymbolSpinProcessor(ISlot272MegaSymbolConfig megaSymbolConfig,
            Slot272MegaSymbolFactory megaSymbolFactory, Slot272MegaSymbolRandomProvider randomProvider,
            ISlotSceneProvider slotSceneProvider, IFramePulse framePulse)
        {
            _megaSymbolConfig = megaSymbolConfig;
            _megaSymbolFactory = megaSymbolFactory;
            _randomProvider = randomProvider;
            _slotSceneProvider = slotSceneProvider;
            _framePulse = framePulse;
            _megaSymbolHolder = new Lazy<AbstractNode>(() =>
                _slotSceneProvider.SlotScene.FindById<AbstractNode>(_megaSymbolConfig.MegaSymbolSpinHolderName));
            foreach (var kv in _megaSymbolConfig.MegaSymbolSizeAndProbability)
                _megaSymbols.Add(kv.Key, new Queue<Slot272MegaSymbolControlSpin>());
        }

        public async Task InitializeAsync(CancellationToken token)
        {
            try
            {
                var tasks = new List<Task>();
                foreach (var kv in _megaSymbolConfig.MegaSymbolSizeAndProbability)
                {
                    var iconSize = kv.Key;
                    // Starts one load task per preloaded symbol per size and runs them all
                    // together; e.g. two sizes with a count of 3 start six loads.
                    var iconsTasks = Enumerable.Range(0, _megaSymbolConfig.MegaSymbolPreloadedCount)
                        .Select(x => LoadMegaSymbolAndAddToHolderAsync(iconSize, token)).ToList();
                    tasks.AddRange(iconsTasks);
                }
                await Task.WhenAll(tasks);
            }
            catch (OperationCanceledException){}
        }

        public async Task SpinWithDelayAsync(IList<SpreadIconsItem> icons, int delay, CancellationToken token)
        {
            await GameTimer.Wait(delay, _framePulse, token);
            await SpinMegaSymbolAsync(icons, token);
        }

        private async Task SpinMegaSymbolAsync(IList<SpreadIconsItem> icons, CancellationToken token)
        {
            var iconSize = _randomProvider.RandomIconSize;
            if (!CanDequeue(iconSize))
                await LoadMegaSymbolAndAddToHolderAsync(iconSize, token);
            var symbol = Dequeue(iconSize);
            try
            {
                symbol.Size = iconSize;
                // The reel is drawn for this size so that the symbol's width stays within the
                // reels.
                symbol.Reel = _randomProvider.GetRandomReel(iconSize);
                symbol.SetTimeScale(_randomProvider.RandomTimeScale);
                var mainIcons = icons.Select(x => x.spreadIcon.id).ToList();
                // Shows one of the icon ids from the given spread, picked at random.
                await symbol.SetIconIdAsync(mainIcons.RandomElement(), token);
                await symbol.SpinAsync(token);
            }
            finally
            {
                // The symbol goes back to the pool even when its spin throws or is cancelled.
                Enqueue(symbol, iconSize);
            }
        }

        private bool CanDequeue(int iconSize)
        {
            return _megaSymbols[iconSize].Count > 0;
        }

        private void Enqueue(Slot272MegaSymbolControlSpin symbol, int iconSize)
        {
            _megaSymbols[iconSize].Enqueue(symbol);
        }

        private Slot272MegaSymbolControlSpin Dequeue(int iconSize)
        {
            return _megaSymbols[iconSize].Dequeue();
        }

        private void AddToHolder(Slot272MegaSymbolControlSpin symbol)
        {
            _megaSymbolHolder.Value.AddChild(symbol.Scene);
        }

        private async Task<Slot272MegaSymbolControlSpin> LoadMegaSymbolAndAddToHolderAsync(int iconSize, CancellationToken token)
        {
            var symbol = await _megaSymbolFactory.CreateMegaSymbolSpinAsync(iconSize, token);
            AddToHolder(symbol);
            Enqueue(symbol, iconSize);
            return symbol;
        }
    }
}
