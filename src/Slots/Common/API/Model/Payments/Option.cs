namespace Slots.Common.API.Model.Payments
{
    public class Option<T>
    {
        public bool DefaultOption { get; set; }
        public Bundle<T> Bundle { get; set; }
    }
}
