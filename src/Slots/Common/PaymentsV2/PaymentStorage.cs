using System.Collections.Generic;
using System.IO;
using System.Linq;
using InAppPurchases;
using Newtonsoft.Json;

namespace Slots.Common.PaymentsV2
{
    /// <summary>
    /// Keeps the payments not yet settled in a JSON file of the folder (one file for each kind of store purchase), so
    /// that they survive a restart; a payment is known by its id, and updating one not kept adds it.
    /// </summary>
    public class PaymentStorage<TPurchase, TExtra> : IPaymentStorage<TPurchase, TExtra>
        where TPurchase : Purchase
        where TExtra : class, new()
    {
        /// <summary>A store purchase is made by its store only: its constructor is not public.</summary>
        private static readonly JsonSerializerSettings Settings =
            new JsonSerializerSettings { ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor };

        private readonly string _path;
        private readonly List<Payment<TPurchase, TExtra>> _payments;

        public PaymentStorage(string folder)
        {
            _path = Path.Combine(folder, $"payments_{typeof(TPurchase).Name}.json");
            _payments = File.Exists(_path)
                ? JsonConvert.DeserializeObject<List<Payment<TPurchase, TExtra>>>(File.ReadAllText(_path), Settings)
                : new List<Payment<TPurchase, TExtra>>();
        }

        public IEnumerable<Payment<TPurchase, TExtra>> GetAll()
        {
            lock (_payments)
                return _payments.ToList();
        }

        public void Add(Payment<TPurchase, TExtra> payment)
        {
            lock (_payments)
            {
                _payments.Add(payment);
                Save();
            }
        }

        public void Update(Payment<TPurchase, TExtra> payment)
        {
            lock (_payments)
            {
                var index = _payments.FindIndex(p => p.PaymentId == payment.PaymentId);
                if (index < 0)
                    _payments.Add(payment);
                else
                    _payments[index] = payment;
                Save();
            }
        }

        public void Remove(Payment<TPurchase, TExtra> payment)
        {
            lock (_payments)
            {
                _payments.RemoveAll(p => p.PaymentId == payment.PaymentId);
                Save();
            }
        }

        private void Save()
        {
            File.WriteAllText(_path, JsonConvert.SerializeObject(_payments, Settings));
        }
    }
}
