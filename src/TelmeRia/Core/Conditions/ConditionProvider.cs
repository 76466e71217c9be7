using System;
using System.Collections.Generic;

namespace TelmeRia.Core.Conditions
{
    /// <summary>
    /// The machine's conditions by key (ConditionConstants and the machines' own names). Every
    /// IConditionRegistrar of the machine's scope registers its conditions, in registration order, when
    /// the first condition is read, so a later registrar's condition under a key replaces an earlier
    /// one and a registrar may read what the ones before it registered. A key no registrar registered,
    /// or a condition asked for under another arity than it was registered with, throws.
    /// </summary>
    public class ConditionProvider : IConditionProvider
    {
        private readonly Dictionary<string, IConditionBase> _conditions = new Dictionary<string, IConditionBase>();
        private Lazy<IEnumerable<IConditionRegistrar>> _registrars;

        public ConditionProvider(Lazy<IEnumerable<IConditionRegistrar>> registrars)
        {
            _registrars = registrars;
        }

        public void RegisterCondition(string key, IConditionBase condition)
        {
            _conditions[key] = condition;
        }

        public ICondition<T> GetGenericCondition<T>(string key)
        {
            return GetCondition<ICondition<T>>(key);
        }

        public TCondition GetCondition<TCondition>(string key) where TCondition : IConditionBase
        {
            if (_registrars != null)
            {
                var registrars = _registrars.Value;
                _registrars = null;
                foreach (var registrar in registrars)
                    registrar.RegisterConditions(this);
            }

            return (TCondition)_conditions[key];
        }
    }
}
