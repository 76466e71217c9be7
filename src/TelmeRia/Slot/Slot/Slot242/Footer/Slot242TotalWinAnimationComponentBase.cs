using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot242.Footer
{
    /// <summary>
    /// Footer total win of slot 242 and the machines built on it: the common total win animation,
    /// with the machine's responses at hand, a respin total, and the machine's events delivered to
    /// the component while it is subscribed.
    /// </summary>
    internal abstract class Slot242TotalWinAnimationComponentBase : TotalWinAnimationComponent
    {
        protected readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// The total shown in the footer during respins.
        /// </summary>
        protected long _respinTotalWin;

        protected Slot242TotalWinAnimationComponentBase(IResponseProvider<SpinResponse> responseProvider,
            IBetManagerProvider betManagerProvider, IEventAggregator eventAggregator, FooterComponent footerComponent)
            : base(footerComponent)
        {
            _responseProvider = responseProvider;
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
    }
}
