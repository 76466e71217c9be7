/*
 * Adapts plain delegates to the three condition interfaces: each class stores the delegate and
 * invokes it on every IsSatisfied call, caching nothing and letting any exception from the
 * delegate propagate to the caller.
 */
using System;

namespace TelmeRia.Core.Conditions {
    public class FuncCondition : ICondition {
        private readonly Func<bool> _conditionFunc;

        public FuncCondition(Func<bool> conditionFunc) {
            _conditionFunc = conditionFunc;
        }

        public bool IsSatisfied() {
            return _conditionFunc.Invoke();
        }
    }

    public class FuncCondition<T> : ICondition<T> {
        private readonly Func<T, bool> _conditionFunc;

        public FuncCondition(Func<T, bool> conditionFunc) {
            _conditionFunc = conditionFunc;
        }

        public bool IsSatisfied(T context) {
            return _conditionFunc.Invoke(context);
        }
    }

    /// <summary>
    /// Arguments are forwarded in their original order: arg1 becomes the delegate's first parameter
    /// and arg2 its second.
    /// </summary>
    public class FuncCondition<T1, T2> : ICondition<T1, T2> {
        private readonly Func<T1, T2, bool> _conditionFunc;

        public FuncCondition(Func<T1, T2, bool> conditionFunc) {
            _conditionFunc = conditionFunc;
        }

        public bool IsSatisfied(T1 arg1, T2 arg2) {
            return _conditionFunc.Invoke(arg1, arg2);
        }
    }
}
