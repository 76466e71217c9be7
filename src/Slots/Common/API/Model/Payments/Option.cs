namespace Slots.Common.API.Model.Payments
{
    public class Option<T>
    {
        public bool DefaultOption { get; set; }
        public Bundle<T> Bundle { get; set; }
        /// <summary>The price of the option, in dollars.</summary>
        public double Cost { get; set; }
        /// <summary>The payment page attribute the option's benefits are keyed by.</summary>
        public int PageAttributeId { get; set; }
    }
}
