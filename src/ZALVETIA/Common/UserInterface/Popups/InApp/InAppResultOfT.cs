namespace ZALVETIA.Common.UserInterface.Popups.InApp
{
    /// <summary>
    /// An in-app popup's close result with the value it produced (default when it did not succeed).
    /// </summary>
    public class InAppResult<T> : InAppResult
    {
        public InAppResult(bool isSuccess, T value) : base(isSuccess)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
