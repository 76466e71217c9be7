/*
 * Pulls the current fake reels from the provider and passes them to SetSpinedReels on one icon
 * enumerator, chosen by the configured engine index.
 */
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Slot.Slot.Slot278.Configuration;

namespace TelmeRia.Slot.Slot.Slot278.FakeReels
{
    public class Slot278FakeReelsController : IFakeReelsController
    {
        private readonly IFakeReelsProvider _fakeReelsProvider;
        private readonly ISlot278Config _config;
        /// <summary>
        /// Holds one icon enumerator per engine, indexed by engine number.
        /// </summary>
        private readonly IMultiEngineIconEnumerators _iconEnumerators;

        public Slot278FakeReelsController(
            IFakeReelsProvider fakeReelsProvider,
            ISlot278Config config,
            IMultiEngineIconEnumerators iconEnumerators)
        {
            _fakeReelsProvider = fakeReelsProvider;
            _config = config;
            _iconEnumerators = iconEnumerators;
        }

        /// <summary>
        /// Fake reels are applied only to the icon enumerator of the regular engine index.
        /// </summary>
        public void UpdateFakeReels()
        {
            // Reels are fetched fresh on every call, so each update applies whatever the provider
            // returns at that moment.
            var fakeReels = _fakeReelsProvider.GetFakeReels();
            // RegularEngineIndex must be a valid index into IconEnumerators.
            _iconEnumerators.IconEnumerators[_config.RegularEngineIndex].SetSpinedReels(fakeReels);
        }
    }
}
