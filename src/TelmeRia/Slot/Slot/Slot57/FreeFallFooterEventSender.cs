using TelmeRia.Shared.Slot.SlotEventSenders;

namespace TelmeRia.Slot.Slot.Slot57
{
    /// <summary>
    /// The footer event sender of the free fall machines: a fall that the machine requests by itself
    /// after a win (or at a restored collapse) speeds the reels up in the footer as a spin does, so the
    /// footer leaves its skip state (FreeFallFooterComponent) when the next fall starts.
    /// </summary>
    internal class FreeFallFooterEventSender : FooterEventSenderComponent
    {
        private FreeFallGameStateMachine FreeFallStateMachine => (FreeFallGameStateMachine)GameStateMachine;

        protected override void SubscribeReels()
        {
            base.SubscribeReels();
            FreeFallStateMachine.InitToFall.Triggered += SendAccelerateMessage;
            FreeFallStateMachine.RegularSpinToFall.Triggered += SendAccelerateMessage;
        }

        protected override void UnSubscribeReels()
        {
            FreeFallStateMachine.InitToFall.Triggered -= SendAccelerateMessage;
            FreeFallStateMachine.RegularSpinToFall.Triggered -= SendAccelerateMessage;
            base.UnSubscribeReels();
        }
    }
}
