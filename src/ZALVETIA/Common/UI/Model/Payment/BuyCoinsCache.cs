/*
 * Keeps at most one payment page per payment type in memory, replacing the stored page when that
 * type is saved again and returning null for types never saved.
 */
using System.Collections.Generic;
using Slots.Common.Lobby.Model.Payments;

namespace ZALVETIA.Common.UI.Model.Payment
{
    public class BuyCoinsCache
    {
        private readonly Dictionary<PaymentType, IPaymentPage> _paymentPage = new Dictionary<PaymentType, IPaymentPage>();

        public void SavePaymentPage(PaymentType paymentType, IPaymentPage paymentPage)
        {
            // A null page is ignored, so it never overwrites or clears an existing entry.
            if (paymentPage == null)
            {
                return;
            }

            if (_paymentPage.ContainsKey(paymentType))
            {
                _paymentPage[paymentType] = paymentPage;
            }
            else
            {
                _paymentPage.Add(paymentType, paymentPage);
            }
        }

        public IPaymentPage GetPaymentPage(PaymentType paymentType)
        {
            if (_paymentPage.ContainsKey(paymentType))
            {
                return _paymentPage[paymentType];
            }

            return null;
        }
    }
}
