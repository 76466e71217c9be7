namespace ZALVETIA.Common.UserInterface.Popups.InApp
{
    /// <summary>
    /// How an in-app popup closed: whether the user went through with it.
    /// </summary>
    public class InAppResult
    {
        public InAppResult(bool isSuccess)
        {
            IsSuccess = isSuccess;
        }

        public bool IsSuccess { get; }
    }
}
