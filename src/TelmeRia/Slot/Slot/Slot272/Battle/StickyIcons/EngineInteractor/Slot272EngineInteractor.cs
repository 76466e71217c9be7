/*
 * Tracks the engines named in the diagonal engine strip and reports each one's landed icon when it
 * stops. Engine indexes are flattened and sorted once. List position i then selects the engine,
 * its reel mapping and the scene holder "poster{index}" named after the raw engine index.
 * Initialize must run before anything is reported: it subscribes each engine's ReelStoped and
 * records a factory for its initial descriptor. Dispose removes those subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons.EngineInteractor
{
    class Slot272EngineInteractor : IDisposable
    {
        public event Action<Slot272IconDescriptor, CancellationToken> EngineStopped;

        /// <summary>
        /// Rebuilds every descriptor on each read, so icon ids come from whatever spin response is
        /// current at that moment.
        /// </summary>
        public IReadOnlyList<Slot272IconDescriptor> InitialIcons => _initialIcons.Select(x => x()).ToList();

        private readonly IMultiReelEngine _multiReelEngine;
        private readonly IMultiEngineReelMapping _reelMapping;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        /// <summary>
        /// Engines, mappings and holders are created lazily, so the multi-engine lists and the
        /// scene are first read during Initialize.
        /// </summary>
        private readonly Lazy<IReadOnlyList<ReelEngine>> _reelEngines;
        private readonly Lazy<IReadOnlyList<MultiEngineReelMapping>> _reelEngineMappings;
        private readonly Lazy<IReadOnlyList<AbstractNode>> _reelEngineHolders;

        private const string StickyHolderTemplate = "poster{0}";
        private readonly List<Func<Slot272IconDescriptor>> _initialIcons = new List<Func<Slot272IconDescriptor>>();
        private readonly Slot272SubscriptionHolder<ReelEngine, int> _subscriptionsHolder = new Slot272SubscriptionHolder<ReelEngine, int>();

        public Slot272EngineInteractor(
            ISlot272RegularConfig regularConfig,
            IMultiReelEngine multiReelEngine,
            IMultiEngineReelMapping reelMapping,
            ISlotSceneProvider slotSceneProvider,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _multiReelEngine = multiReelEngine;
            _reelMapping = reelMapping;
            _slotSceneProvider = slotSceneProvider;
            _responseProvider = responseProvider;
            var enginesIndexes = regularConfig
                .DiagonalEngineStrip.SelectMany(x => x)
                .OrderBy(x => x)
                .ToList();
            _reelEngines = new Lazy<IReadOnlyList<ReelEngine>>(() => enginesIndexes.Select(i => _multiReelEngine.ReelEngines[i]).ToList());
            _reelEngineMappings = new Lazy<IReadOnlyList<MultiEngineReelMapping>>(() => enginesIndexes.Select(i => _reelMapping.ReelMappings[i]).ToList());
            _reelEngineHolders = new Lazy<IReadOnlyList<AbstractNode>>(() => GetReelEngineHolders(enginesIndexes));
        }

        public void Initialize(CancellationToken token)
        {
            // Calling Initialize twice subscribes every handler twice and doubles the initial icon
            // list.
            for (int i = 0; i < _reelEngines.Value.Count; i++)
            {
                var engine = _reelEngines.Value[i];
                var holder = _reelEngineHolders.Value[i];
                var action = GetStopAction(engine, i, holder, token);
                engine.ReelStoped += action;
                _subscriptionsHolder.Add(engine, action);
                // The for loop's i is one variable shared by all iterations, so the lambda needs
                // its own copy to keep this engine's position.
                var engineIndexClosure = i;
                _initialIcons.Add(() => GetIconDescriptor(engine, engineIndexClosure, holder));
            }
        }

		private Slot272IconDescriptor GetIconDescriptor(IReelEngine engine, int engineIndex, AbstractNode holder)
            => new Slot272IconDescriptor(
	            engine,
	            GetIconId(engineIndex),
	            IsSlotStopped(engineIndex),
	            holder);

		/// <summary>
		/// Every reel stop raises EngineStopped with a fresh descriptor and the token captured at
		/// Initialize; the reel number itself is ignored.
		/// </summary>
		private Action<int> GetStopAction(IReelEngine engine, int engineIndex, AbstractNode holder, CancellationToken token)
            => reel => EngineStopped?.Invoke(GetIconDescriptor(engine, engineIndex, holder), token);

		/// <summary>
		/// engineIndex here is the position in the sorted list, not the raw engine index. The id is
		/// the first icon of the first sub-view reel that this engine's mapping extracts from the
		/// current response.
		/// </summary>
		private int GetIconId(int engineIndex)
            => _reelEngineMappings.Value[engineIndex]
                .ExtractSubViewReels(_responseProvider.Current.ViewReels)
                .First()
                .First();

		/// <summary>
		/// Only the engine sorted last counts as the stopped slot.
		/// </summary>
		private bool IsSlotStopped(int engineIndex) 
            => engineIndex == _reelEngines.Value.Count - 1;

		private IReadOnlyList<AbstractNode> GetReelEngineHolders(List<int> indexes) 
            => indexes
                .Select(i => _slotSceneProvider.SlotScene.FindById<AbstractNode>(string.Format(StickyHolderTemplate, i)))
                .ToList();

		public void Dispose()
        {
            // Uses the same delegate instances that were added, so each -= removes exactly its own
            // handler.
            _subscriptionsHolder.Unsubscribe((x, y) => x.ReelStoped -= y);
        }
    }
}
