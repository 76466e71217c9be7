using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using global::InAppPurchases;

namespace BrivaRix.Tests.InAppPurchases
{
    public class Extra
    {
        public string Tag;
    }

    public sealed class Factory<TPurchase> : IPaymentFactory<TPurchase, Extra> where TPurchase : Purchase
    {
        public Payment<TPurchase, Extra> Create(string productName, Extra extra) => new Payment<TPurchase, Extra>(productName, extra);
        /// <summary>
        /// Unlike the other overload, this one always starts from an empty Extra, so no Tag reaches
        /// a payment built this way.
        /// </summary>
        public Payment<TPurchase, Extra> Create(string productName, TPurchase purchase) => new Payment<TPurchase, Extra>(productName, new Extra()) {Purchase = purchase};
    }

    public sealed class Storage<TPurchase> : IPaymentStorage<TPurchase, Extra> where TPurchase : Purchase
    {
        public readonly List<Payment<TPurchase, Extra>> Payments = new List<Payment<TPurchase, Extra>>();
        /// <summary>
        /// ToList returns a snapshot, so a caller may Remove payments while enumerating the result
        /// without breaking the enumeration.
        /// </summary>
        public IEnumerable<Payment<TPurchase, Extra>> GetAll() => Payments.ToList();
        public void Add(Payment<TPurchase, Extra> payment) => Payments.Add(payment);

        public void Update(Payment<TPurchase, Extra> payment)
        {
            // Update adds only when Contains finds no equal payment, so updating a kept payment
            // never creates a duplicate entry.
            if (!Payments.Contains(payment))
                Payments.Add(payment);
        }

        public void Remove(Payment<TPurchase, Extra> payment) => Payments.Remove(payment);
    }

    /// <summary>
    /// Stands for the game server's check: accepts a valid purchase, or throws while Fails is set.
    /// </summary>
    public sealed class Verifier<TPurchase> : IPaymentVerifier<TPurchase, Extra> where TPurchase : Purchase
    {
        public bool Fails;

        public Task Verify(Payment<TPurchase, Extra> payment)
        {
            // The method is not async, so the exception comes from the Verify call itself rather
            // than from a faulted returned task.
            if (Fails)
                throw new TimeoutException("verification server did not answer");
            // When Fails is clear, the status depends only on IsValid: a TestPurchase with a Token
            // gives Verified, and one with a null Token gives Unrecoverable.
            payment.VerifyStatus = payment.Purchase.IsValid ? VerifyStatus.Verified : VerifyStatus.Unrecoverable;
            return Task.CompletedTask;
        }
    }
}
