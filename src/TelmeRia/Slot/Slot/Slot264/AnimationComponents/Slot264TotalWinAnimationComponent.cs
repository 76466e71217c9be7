/*
 * Reuses the Slot252 total-win animation but skips it on the last free spin when that response's
 * freeSpinModeId is 1. It also turns the before-stop-free-spins hook into a no-op. Both responses
 * are read fresh on each Run.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.Slot.Slot252.Footer;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot264.AnimationComponents
{
    internal class Slot264TotalWinAnimationComponent : Slot252TotalWinAnimationComponent
    {
        private readonly IActivityFreeSpinsDetector _activityFreeSpinsDetector;

        public Slot264TotalWinAnimationComponent(
            IResponseProvider<SpinResponse> responseProvider,
            IBetManagerProvider betManagerProvider,
            IEventAggregator eventAggregator,
            FooterComponent footerComponent,
            IActivityFreeSpinsDetector activityFreeSpinsDetector
        ) : base(responseProvider, betManagerProvider, eventAggregator, footerComponent)
        {
            _activityFreeSpinsDetector = activityFreeSpinsDetector;
        }

        public override void Run(Awaiter<bool> awaiter)
        {
            var currentSpinResponse = _responseProvider.Current;
            var previousSpinResponse = _responseProvider.Previous;
            var isLastFreeSpin = _activityFreeSpinsDetector.IsLastFreeSpin(
                currentSpinResponse,
                previousSpinResponse
            );
            var isFreeSpinRespin = currentSpinResponse.freeSpinModeId == 1;
            // Example: on the last free spin with mode 1, base.Run is not called; every other
            // combination runs it with the same awaiter.
            if (!(isLastFreeSpin && isFreeSpinRespin))
            {
                base.Run(awaiter);
            }
        }

        /// <summary>
        /// Overridden with an empty body, so the base class's work before free spins stop does not
        /// run for this slot.
        /// </summary>
        protected override void SlotStateOnBeforeStopFreeSpins(SpinResponse spinResponse)
        {
        }
    }
}
