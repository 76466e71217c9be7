/*
 * Conditions that also raise Changed with a boolean, in zero- and one-argument forms.
 */
using System;

namespace TelmeRia.Core.Conditions
{
    public interface IObservableCondition : ICondition
    {
        event Action<bool> Changed;
    }

    public interface IObservableCondition<in T> : ICondition<T>
    {
        event Action<bool> Changed;
    }
}
