using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// The message a slot component leaves in CommunicationComponentsManager for a promo component: the spin
    /// response that triggered it (Slot80's monkey multipliers hand theirs to the random multiplier promo).
    /// </summary>
    public class PromoSlotComponentMessage : BaseSlotComponentMessage
    {
        public SpinResponse Response { get; }

        public PromoSlotComponentMessage(SpinResponse response)
        {
            Response = response;
        }
    }
}
