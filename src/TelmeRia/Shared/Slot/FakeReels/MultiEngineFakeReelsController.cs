/*
 * The multi-engine form of the fake reels update, which feeds fake reels to every icon enumerator.
 */
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;

namespace TelmeRia.Shared.Slot.FakeReels
{
    public class MultiEngineFakeReelsController : IFakeReelsController
    {
        public MultiEngineFakeReelsController(IMultiEngineIconEnumerators iconEnumerators,
            IFakeReelsProvider fakeReelsProvider)
        {
            _iconEnumerators = iconEnumerators;
            _fakeReelsProvider = fakeReelsProvider;
        }

        public void UpdateFakeReels()
        {
            // GetFakeReels is called once per enumerator, so each one gets the result of its own
            // call, and an empty enumerator collection means nothing is updated.
            foreach (var iconEnumerator in _iconEnumerators.IconEnumerators)
                iconEnumerator.SetSpinedReels(_fakeReelsProvider.GetFakeReels());
        }

        #region Privates

        private readonly IMultiEngineIconEnumerators _iconEnumerators;
        private readonly IFakeReelsProvider _fakeReelsProvider;

        #endregion
    }
}
