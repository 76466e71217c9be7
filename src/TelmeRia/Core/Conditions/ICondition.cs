/*
 * Conditions taking zero, one or two arguments, all sharing IConditionBase; the argument types are
 * contravariant.
 */
namespace TelmeRia.Core.Conditions
{
    public interface ICondition : IConditionBase
    {
        bool IsSatisfied();
    }

    public interface ICondition<in T> : IConditionBase
    {
        bool IsSatisfied(T arg);
    }

    public interface ICondition<in T1, in T2> : IConditionBase
    {
        bool IsSatisfied(T1 arg1, T2 arg2);
    }
}
