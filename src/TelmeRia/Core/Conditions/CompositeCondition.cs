/*
 * Combines several conditions into one that holds when any of them holds or when all of them hold,
 * chosen by the constructor flag. It comes in zero-, one- and two-argument forms, plus a response
 * form whose two arguments share one response type. Evaluation goes through LINQ Any or All, which
 * check the inner conditions in array order and stop at the first decisive result.
 */
using System;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.Conditions {
    public class CompositeCondition : ICondition {
        /// <summary>
        /// True makes the composite an OR (Any); false makes it an AND (All).
        /// </summary>
        private readonly bool _any;
        private readonly ICondition[] _innerConditions;

        public CompositeCondition(bool any = true, params ICondition[] innerConditions) {
            _any = any;
            _innerConditions = innerConditions;
        }

        /// <summary>
        /// With no inner conditions, the AND form returns true (All of nothing) and the OR form
        /// returns false (Any of nothing).
        /// </summary>
        public bool IsSatisfied() {
            Func<ICondition, bool> IsItemSatisfied = element => element.IsSatisfied();

            if (!_any) {
                return _innerConditions.All(IsItemSatisfied);
            }

            return _innerConditions.Any(IsItemSatisfied);
        }
    }

    public class CompositeCondition<T> : ICondition<T> {
        private readonly bool _any;
        private readonly ICondition<T>[] _innerConditions;

        public CompositeCondition(bool any = true, params ICondition<T>[] innerConditions) {
            _any = any;
            _innerConditions = innerConditions;
        }

        /// <summary>
        /// The same argument is passed to every inner condition, and later ones are skipped once
        /// the result is decided.
        /// </summary>
        public bool IsSatisfied(T arg) {
            if (!_any) {
                return _innerConditions.All(element => element.IsSatisfied(arg));
            }

            return _innerConditions.Any(element => element.IsSatisfied(arg));
        }
    }

    public class CompositeCondition<T1, T2> : ICondition<T1, T2> {
        private readonly bool _any;
        private readonly ICondition<T1, T2>[] _innerConditions;

        public CompositeCondition(bool any = true, params ICondition<T1, T2>[] innerConditions) {
            _any = any;
            _innerConditions = innerConditions;
        }

        public bool IsSatisfied(T1 arg1, T2 arg2) {
            if (!_any) {
                return _innerConditions.All(element => element.IsSatisfied(arg1, arg2));
            }

            return _innerConditions.Any(element => element.IsSatisfied(arg1, arg2));
        }
    }

    /// <summary>
    /// Adds nothing beyond the two-argument composite except the IResponseCondition interface, so a
    /// combination of response checks can be used wherever a single response condition is expected.
    /// </summary>
    public class CompositeResponseCondition<TResponse> : CompositeCondition<TResponse, TResponse>, IResponseCondition<TResponse> where TResponse : SpinResponse {
        public CompositeResponseCondition(bool any = true, params ICondition<TResponse, TResponse>[] innerConditions) : base(any, innerConditions) {
        }
    }
}
