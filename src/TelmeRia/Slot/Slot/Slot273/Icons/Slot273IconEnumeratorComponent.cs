/*
 * Replaces the initial and random fake icons of the multi-engine reels with ones drawn from the
 * range configured for the current feature bet. On a BetChanged message it rebuilds the initial
 * reels of every engine. GetIconsRandomFunc supplies the generator that picks random icon ids from
 * the feature bet's configured start and end ids.
 */
using System;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FakeReel;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.MultiEngine;
using Monosyne.Events;
using ReelsEngine;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot273.Icons
{
    internal class Slot273IconEnumeratorComponent : MultiEngineIconEnumeratorComponent, IListener<FeatureBetEvents.BetChanged>
    {
        private readonly Slot273FakeReelConfig _fakeReelConfig;
        private readonly FeatureBetFeatureManager _featureBetManager;
        private readonly IEventAggregator _eventAggregator;

        public Slot273IconEnumeratorComponent(Slot273FakeReelConfig fakeReelConfig,
            FeatureBetFeatureManager featureBetManager, IEventAggregator eventAggregator)
        {
            _fakeReelConfig = fakeReelConfig;
            _featureBetManager = featureBetManager;
            _eventAggregator = eventAggregator;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _eventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            _eventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        public void Handle(FeatureBetEvents.BetChanged message)
        {
            UpdateInitialReels();
        }

        /// <summary>
        /// The empty override means the base class's free-spins-start handling does nothing for
        /// this slot.
        /// </summary>
        protected override void OnStartGeneralFreeSpins(SpinResponse spinResponse)
        {
        }

        /// <summary>
        /// The range is looked up when this method runs, not when the returned function runs, so a
        /// later bet change takes effect only when the method is called again. Both the index and
        /// the function's argument are ignored. First throws InvalidOperationException if
        /// FakeIconRandomRanges has no entry for the current FeatureBetId.
        /// </summary>
        protected override Func<int, int> GetIconsRandomFunc(int index)
        {
            IconRandomRange range = _fakeReelConfig.FakeIconRandomRanges.First(r =>
                r.FeatureBetId == _featureBetManager.FeatureBetId);
            return i => Random.Next(range.StartFakeReelIconId, range.EndFakeReelIconId);
        }
        
        private void UpdateInitialReels()
        {
            // For each engine from 0 to EnginesCount - 1, builds fake initial reels sized by that
            // engine's mapping bounds (width, then height) and sets them on the engine's
            // enumerator. For example, bounds 5 wide and 3 high give CreateFakeInitialReels(i, 5,
            // 3).
            for (int i = 0; i < _multiEnvironment.EnginesCount; i++)
            {
                MultiEngineReelMapping reelMapping = _reelMappings[i];
                _iconEnumerators[i].SetInitialReels(CreateFakeInitialReels(i, reelMapping.Bounds.Width,
                    reelMapping.Bounds.Height));
            }
        }
    }
}
