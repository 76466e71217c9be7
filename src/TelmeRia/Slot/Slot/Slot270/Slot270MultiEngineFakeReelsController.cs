/*
 * Adds a manual path to the multi-engine fake reels controller that skips the progress-id lookup
 * in the fake reels provider.
 */
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.FakeReels;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot270
{
    internal class Slot270MultiEngineFakeReelsController : MultiEngineFakeReelsController
    {
        private readonly IMultiEngineIconEnumerators _iconEnumerators;
        private readonly Slot270FakeReelsProvider _fakeReelsProvider;

        public Slot270MultiEngineFakeReelsController(
            IMultiEngineIconEnumerators iconEnumerators,
            Slot270FakeReelsProvider fakeReelsProvider) 
            : base(iconEnumerators, fakeReelsProvider)
        {
            _iconEnumerators = iconEnumerators;
            _fakeReelsProvider = fakeReelsProvider;
        }

        public void ManualUpdateFakeReels(int id)
        {
            // Every icon enumerator receives the same reel set for the given id.
            foreach (var iconEnumerator in _iconEnumerators.IconEnumerators)
            {
                iconEnumerator.SetSpinedReels(_fakeReelsProvider.GetManualFakeReels(id));
            }
        }
    }
}
