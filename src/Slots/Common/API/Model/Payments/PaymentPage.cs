/*
 * Holds a payment page's list of options, each an Option<T> of the page's type argument.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Payments
{
    public class PaymentPage<T>
    {
        public List<Option<T>> Options { get; set; }
    }
}
