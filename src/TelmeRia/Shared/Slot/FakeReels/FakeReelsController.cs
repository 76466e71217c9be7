/*
 * Pushes the provider's fake reels into the single icon enumerator each time UpdateFakeReels is
 * called.
 */
using ReelsEngine;

namespace TelmeRia.Shared.Slot.FakeReels
{
    public class FakeReelsController : IFakeReelsController
    {
        #region Ctor

        public FakeReelsController(IIconEnumerator iconEnumerator, IFakeReelsProvider fakeReelsProvider)
        {
            _iconEnumerator = iconEnumerator;
            _fakeReelsProvider = fakeReelsProvider;
        }

        public void UpdateFakeReels()
        {
            _iconEnumerator.SetSpinedReels(_fakeReelsProvider.GetFakeReels());
        }

        #endregion

        #region Privates

        private readonly IIconEnumerator _iconEnumerator;
        private readonly IFakeReelsProvider _fakeReelsProvider;

        #endregion
    }
}
