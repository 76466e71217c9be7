namespace TelmeRia.Core.Conditions
{
    /// <summary>
    /// Condition: returns previously defined value.
    /// </summary>
    public class ValueCondition<T1, T2> : ICondition<T1, T2>
    {
        private readonly bool _value;

        public ValueCondition(bool value) => this._value = value;

        /// <summary>
        /// Both arguments are ignored; only the value fixed at construction is returned.
        /// </summary>
        public bool IsSatisfied(T1 arg1, T2 arg2) => this._value;
    }
}
