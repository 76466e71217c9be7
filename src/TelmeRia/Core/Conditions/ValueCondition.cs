namespace TelmeRia.Core.Conditions
{
    /// <summary>
    /// Condition: returns previously defined value.
    /// </summary>
    public class ValueCondition : ICondition
    {
        private readonly bool _value;

        /// <summary>
        /// The value is fixed at construction and never changes.
        /// </summary>
        public ValueCondition(bool value) => this._value = value;

        public bool IsSatisfied() => this._value;
    }
}
