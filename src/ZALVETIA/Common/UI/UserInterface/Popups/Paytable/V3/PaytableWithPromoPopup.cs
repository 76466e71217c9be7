/*
 * A paytable popup tied by its SlotResource attribute to a promo scene object, adding no behaviour
 * beyond PaytablePopup.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;
namespace ZALVETIA.Common.UI.UserInterface.Popups.Paytable.V3
{
    [SlotResource("slot/popups/paytable/promo.object")]
    public class PaytableWithPromoPopup : PaytablePopup
    {
        public PaytableWithPromoPopup(ContainerNode node) : base(node) { }
    }
}
