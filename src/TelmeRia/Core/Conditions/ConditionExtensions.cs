/*
 * Fluent helpers for building conditions without writing classes. Wrap and Reduce change how many
 * arguments a condition takes, and GetInverted negates a condition. And and Or, with their Func
 * and Value variants, each build a two-element CompositeCondition. Other helpers turn bools and
 * delegates into conditions, or pair a response condition with a response provider to get a
 * parameterless condition. The last group stores and fetches state machine transition conditions
 * in an IConditionProvider under a key built from the two state names and a tag. Every wrapper
 * captures the original condition and evaluates it on each IsSatisfied call, not when the wrapper
 * is built.
 */
using System;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.Conditions {
    public static class ConditionExtensions {
        /// <summary>
        /// The supplied argument is ignored; the result depends only on the captured parameterless
        /// condition.
        /// </summary>
        public static ICondition<T> Wrap<T>(this ICondition condition) {
            return new FuncCondition<T>(c => condition.IsSatisfied());
        }

        public static ICondition<T1, T2> Wrap<T1, T2>(this ICondition condition) {
            return new FuncCondition<T1, T2>((c, p) => condition.IsSatisfied());
        }

        /// <summary>
        /// The selector runs on every evaluation to turn the pair of arguments into the single
        /// argument the inner condition expects.
        /// </summary>
        public static ICondition<T1, T2> Wrap<TArg, T1, T2>(this ICondition<TArg> condition, Func<T1, T2, TArg> argSelector) {
            return new FuncCondition<T1, T2>(
                (c, p) => condition.IsSatisfied(argSelector.Invoke(c, p))
            );
        }

        /// <summary>
        /// Reduce does the reverse of Wrap: one TResult value is split by the two selectors into
        /// the pair the two-argument condition needs. For example, selectors c =&gt; c.A and c
        /// =&gt; c.B turn a check on (A, B) into a check on c.
        /// </summary>
        public static ICondition<TResult> Reduce<T1, T2, TResult>(this ICondition<T1, T2> condition, Func<TResult, T1> leftArgSelector, Func<TResult, T2> rightArgSelector) {
            return new FuncCondition<TResult>(c => condition.IsSatisfied(leftArgSelector.Invoke(c), rightArgSelector.Invoke(c)));
        }

        /// <summary>
        /// Both responses are ignored, so the result is whatever the wrapped condition reports at
        /// evaluation time.
        /// </summary>
        public static IResponseCondition<TResponse> WrapForResponse<TResponse>(this ICondition condition) where TResponse : SpinResponse {
            return new ResponseFuncCondition<TResponse>((c, p) => condition.IsSatisfied());
        }

        public static ICondition GetInverted(this ICondition condition) {
            return new FuncCondition(() => !condition.IsSatisfied());
        }

        public static ICondition<T> GetInverted<T>(this ICondition<T> condition) {
            return new FuncCondition<T>(c => !condition.IsSatisfied(c));
        }

        public static ICondition<T1, T2> GetInverted<T1, T2>(this ICondition<T1, T2> condition) {
            return new FuncCondition<T1, T2>((c, p) => !condition.IsSatisfied(c, p));
        }

        /// <summary>
        /// Pairs the response condition with a provider inside a WrappedResponseCondition and
        /// returns it as a parameterless ICondition.
        /// </summary>
        public static ICondition WrapWithProvider<TResponse>(this IResponseCondition<TResponse> condition, IResponseProvider<TResponse> provider)
            where TResponse : SpinResponse {
            return new WrappedResponseCondition<TResponse>(provider, condition);
        }

        public static ICondition ToCondition(this bool value) {
            return new ValueCondition(value);
        }

        public static ICondition<T> ToCondition<T>(this bool value) {
            return new ValueCondition<T>(value);
        }

        public static ICondition<T1, T2> ToCondition<T1, T2>(this bool value) {
            return new ValueCondition<T1, T2>(value);
        }

        /// <summary>
        /// Passing false selects All, so both conditions must hold; the second one is not evaluated
        /// when the first is false.
        /// </summary>
        public static ICondition And(this ICondition condition, ICondition another) {
            return new CompositeCondition(false, condition, another);
        }

        public static ICondition<T> And<T>(this ICondition<T> condition, ICondition<T> another) {
            return new CompositeCondition<T>(false, condition, another);
        }

        public static ICondition<T1, T2> And<T1, T2>(this ICondition<T1, T2> condition, ICondition<T1, T2> another) {
            return new CompositeCondition<T1, T2>(false, condition, another);
        }

        /// <summary>
        /// The delegate is wrapped, not invoked here; it runs on each evaluation, and only when the
        /// left condition holds.
        /// </summary>
        public static ICondition AndFunc(this ICondition condition, Func<bool> anotherFunc) {
            return new CompositeCondition(false, condition, new FuncCondition(anotherFunc));
        }

        public static ICondition<T> AndFunc<T>(this ICondition<T> condition, Func<T, bool> anotherFunc) {
            return new CompositeCondition<T>(false, condition, new FuncCondition<T>(anotherFunc));
        }

        public static ICondition<T1, T2> AndFunc<T1, T2>(this ICondition<T1, T2> condition, Func<T1, T2, bool> anotherFunc) {
            return new CompositeCondition<T1, T2>(false, condition, new FuncCondition<T1, T2>(anotherFunc));
        }

        public static ICondition AndValue(this ICondition condition, bool value) {
            return new CompositeCondition(false, condition, ToCondition(value));
        }

        public static ICondition<T> AndValue<T>(this ICondition<T> condition, bool value) {
            return new CompositeCondition<T>(false, condition, ToCondition<T>(value));
        }

        public static ICondition<T1, T2> AndValue<T1, T2>(this ICondition<T1, T2> condition, bool value) {
            return new CompositeCondition<T1, T2>(false, condition, ToCondition<T1, T2>(value));
        }

        /// <summary>
        /// Passing true selects Any; the second condition is not evaluated when the first already
        /// holds.
        /// </summary>
        public static ICondition Or(this ICondition condition, ICondition another) {
            return new CompositeCondition(true, condition, another);
        }

        public static ICondition<T> Or<T>(this ICondition<T> condition, ICondition<T> another) {
            return new CompositeCondition<T>(true, condition, another);
        }

        public static ICondition<T1, T2> Or<T1, T2>(this ICondition<T1, T2> condition, ICondition<T1, T2> another) {
            return new CompositeCondition<T1, T2>(true, condition, another);
        }

        public static ICondition OrFunc(this ICondition condition, Func<bool> anotherFunc) {
            return new CompositeCondition(true, condition, new FuncCondition(anotherFunc));
        }

        public static ICondition<T> OrFunc<T>(this ICondition<T> condition, Func<T, bool> anotherFunc) {
            return new CompositeCondition<T>(true, condition, new FuncCondition<T>(anotherFunc));
        }

        public static ICondition<T1, T2> OrFunc<T1, T2>(this ICondition<T1, T2> condition, Func<T1, T2, bool> anotherFunc) {
            return new CompositeCondition<T1, T2>(true, condition, new FuncCondition<T1, T2>(anotherFunc));
        }

        public static ICondition OrValue(this ICondition condition, bool value) {
            return new CompositeCondition(true, condition, ToCondition(value));
        }

        public static ICondition<T> OrValue<T>(this ICondition<T> condition, bool value) {
            return new CompositeCondition<T>(true, condition, ToCondition<T>(value));
        }

        public static ICondition<T1, T2> OrValue<T1, T2>(this ICondition<T1, T2> condition, bool value) {
            return new CompositeCondition<T1, T2>(true, condition, ToCondition<T1, T2>(value));
        }

        /// <summary>
        /// The FromFunc overloads are not extension methods, so they are called as
        /// ConditionExtensions.FromFunc(...).
        /// </summary>
        public static ICondition FromFunc(Func<bool> function) {
            return new FuncCondition(function);
        }

        public static ICondition<T> FromFunc<T>(Func<T, bool> function) {
            return new FuncCondition<T>(function);
        }

        public static ICondition<T1, T2> FromFunc<T1, T2>(Func<T1, T2, bool> function) {
            return new FuncCondition<T1, T2>(function);
        }

        /// <summary>
        /// The condition's IsSatisfied method group becomes the response delegate: the current
        /// response is passed as the first argument and the previous one as the second.
        /// </summary>
        public static IResponseCondition<T> ToResponseCondition<T>(this ICondition<T, T> condition) where T : SpinResponse {
            return new ResponseFuncCondition<T>(condition.IsSatisfied);
        }

        /// <summary>
        /// Chains ToResponseCondition and WrapWithProvider, so a two-argument check on responses
        /// becomes a parameterless condition tied to the given provider.
        /// </summary>
        public static ICondition ToWrappedShortCondition<T>(this ICondition<T, T> condition, IResponseProvider<T> responseProvider) where T : SpinResponse {
            return condition.ToResponseCondition().WrapWithProvider(responseProvider);
        }

        /// <summary>
        /// Registration and lookup build their keys through the same helper, so a condition can be
        /// found only with the exact same fromState, toState and tag strings.
        /// </summary>
        public static void RegisterStateMachineTransitionCondition(this IConditionProvider conditionProvider, string fromState, string toState, string tag,
            IConditionBase condition) {
            var conditionKey = BuildTransitionConditionKey(fromState, toState, tag);

            conditionProvider.RegisterCondition(conditionKey, condition);
        }

        public static T GetStateMachineTransitionCondition<T>(this IConditionProvider conditionProvider, string fromState, string toState, string tag)
            where T : IConditionBase {
            return conditionProvider.GetCondition<T>(BuildTransitionConditionKey(fromState, toState, tag));
        }

        /// <summary>
        /// The three parts are inserted without separators or escaping; for example, fromState
        /// "Idle", toState "Spin" and tag "Bonus" give "FromIdleToSpinWhenBonus". A null part is
        /// written as an empty string by string.Format.
        /// </summary>
        private static string BuildTransitionConditionKey(string fromState, string toState, string tag) {
            const string format = "From{0}To{1}When{2}";

            return string.Format(format, fromState, toState, tag);
        }
    }
}
