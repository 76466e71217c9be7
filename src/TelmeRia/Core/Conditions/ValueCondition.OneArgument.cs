namespace TelmeRia.Core.Conditions
{
    /// <summary>
    /// Condition: returns previously defined value.
    /// </summary>
    public class ValueCondition<T> : ICondition<T>
    {
        private readonly bool _value;

        /// <summary>
        /// The argument is ignored; only the value fixed at construction is returned.
        /// </summary>
        public ValueCondition(bool value) => this._value = value;

        public bool IsSatisfied(T arg) => this._value;
    }
}
