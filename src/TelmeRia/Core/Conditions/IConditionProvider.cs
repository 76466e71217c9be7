/*
 * Registry of conditions by string key: any condition can go in, and callers ask for it back as a
 * one-argument condition or as a chosen condition type. Registrars fill a provider they are given.
 */
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Core.Conditions
{
    public interface IConditionProvider
    {
        void RegisterCondition(string key, IConditionBase condition);
        ICondition<T> GetGenericCondition<T>(string key);
        TCondition GetCondition<TCondition>(string key) where TCondition : IConditionBase;
    }

    public interface IConditionRegistrar
    {
        void RegisterConditions(IConditionProvider conditionProvider);
    }
}
