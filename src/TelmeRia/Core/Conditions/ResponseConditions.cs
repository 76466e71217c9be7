/*
 * Response conditions that judge a spin result. ResponseFuncCondition adapts a delegate, while the
 * other three read a single field of the current response and ignore the previous one.
 */
using System;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.Conditions {
    /// <summary>
    /// The delegate receives the current response first and the previous one second, the same order
    /// used by ToResponseCondition.
    /// </summary>
    public class ResponseFuncCondition<TResponse> : IResponseCondition<TResponse> where TResponse : SpinResponse {
        private readonly Func<TResponse, TResponse, bool> _conditionFunc;

        public ResponseFuncCondition(Func<TResponse, TResponse, bool> conditionFunc) {
            _conditionFunc = conditionFunc;
        }

        public bool IsSatisfied(TResponse current, TResponse previous) {
            return _conditionFunc.Invoke(current, previous);
        }
    }

    public class IsBonus<TResponse> : IResponseCondition<TResponse> where TResponse : SpinResponse {
        public bool IsSatisfied(TResponse current, TResponse previous) {
            // Only the current response's bonus flag is consulted; previous is never read, so it
            // may differ freely between calls.
            return current.IsBonus;
        }
    }

    public class IsExtraWin<TResponse> : IResponseCondition<TResponse> where TResponse : SpinResponse {
        private readonly Func<ExtraWinType, bool> _predicate;

        public IsExtraWin(Func<ExtraWinType, bool> predicate) {
            _predicate = predicate;
        }

        /// <summary>
        /// The caller's predicate decides which win types count, so one class covers any single
        /// type or set of types.
        /// </summary>
        public bool IsSatisfied(TResponse current, TResponse previous) {
            return _predicate.Invoke(current.WinType);
        }
    }

    public class IsFreeSpinModeId<TResponse> : IResponseCondition<TResponse> where TResponse : SpinResponse {
        private readonly int _freeSpinModeId;

        public IsFreeSpinModeId(int freeSpinModeId) {
            _freeSpinModeId = freeSpinModeId;
        }

        public bool IsSatisfied(TResponse current, TResponse previous) {
            // Exact integer match between the current response's mode id and the id fixed at
            // construction.
            return current.freeSpinModeId == _freeSpinModeId;
        }
    }
}
