/*
 * Keeps at most one benefit per type and notifies typed listeners when one is set or removed. Both
 * dictionaries are keyed by the generic argument T, not the runtime type. For example,
 * AddBenefitAsync<IOfferBenefit>(boost) stores the benefit under IOfferBenefit and reaches only
 * that type's listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class BenefitsProvider : IBenefitsProvider
    {
        /// <summary>
        /// Each value is a List&lt;Action&lt;T&gt;&gt; for its key type, held as a non-generic
        /// IList so that different T can share one dictionary.
        /// </summary>
        private readonly IDictionary<Type, IList> _benefitListeners = new Dictionary<Type, IList>();
        private readonly IDictionary<Type, IOfferBenefit> _benefits = new Dictionary<Type, IOfferBenefit>();

        private readonly SemaphoreSlim _semaphreSlim = new SemaphoreSlim(1, 1);
        
        public void AddBenefitListener<T>(Action<T> listener) where T : IOfferBenefit
        { 
            var benefitType = typeof(T);
            if (!_benefitListeners.ContainsKey(benefitType))
            {
                _benefitListeners.Add(benefitType, new List<Action<T>>());
            }

            _benefitListeners[benefitType].Add(listener);

            // Replays the current benefit to the new listener only, so late subscribers still see
            // the existing state.
            if (_benefits.ContainsKey(typeof(T)))
            {
                var offerBenefit = _benefits[typeof(T)];
                if (offerBenefit != null) listener.Invoke((T) offerBenefit);
            }
        }

        public void RemoveBenefitListener<T>(Action<T> listener) where T : IOfferBenefit
        {
            var benefitType = typeof(T);

            if (_benefitListeners.ContainsKey(benefitType)) _benefitListeners[benefitType].Remove(listener);
        }

        public bool HasBenefit<T>() where T : IOfferBenefit
        {
            return _benefits.ContainsKey(typeof(T));
        }

        public T GetBenefit<T>() where T : IOfferBenefit
        {
            var benefitType = typeof(T);
            if (_benefits.ContainsKey(benefitType))
            {
                return (T) _benefits[benefitType];
            }
            
            // Returns default(T), which is null for reference types, when no benefit of that type
            // is stored.
            return default;
        }

        public async Task AddBenefitAsync<T>(T benefit) where T : IOfferBenefit
        {
            // A null benefit is ignored: nothing is stored and no listener runs.
            if (benefit == null)
                return;

            var benefitType = typeof(T);
            using (await _semaphreSlim.LockAsync())
            {
                if (_benefits.ContainsKey(benefitType))
                {
                    _benefits.Remove(benefitType);
                }

                // The removal above lets a second add for the same type replace the first instead
                // of throwing on a duplicate key.
                _benefits.Add(benefitType, benefit);
            }

            InvokeListeners(benefit);
        }

        public void RemoveBenefit<T>() where T : IOfferBenefit
        {
            var benefitType = typeof(T);
            if (_benefits.ContainsKey(benefitType))
            {
                _benefits.Remove(benefitType);
                
                // Listeners receive default(T), which is null for reference types, to signal
                // removal, so they must handle a null argument.
                InvokeListeners<T>(default);
            }
        }

        private void InvokeListeners<T>(T benefit) where T : IOfferBenefit
        {
            if (_benefitListeners.TryGetValue(typeof(T), out var listener))
            {
                foreach (Action<T> offerBenefitListener in listener)
                {
                    offerBenefitListener?.Invoke(benefit);
                }
            }
        }
    }
}
