namespace ZALVETIA.Common.Model.TelraniaSocialNetwork
{
    /// <summary>
    /// The social network's answer to a request the user accepted: whether it went through.
    /// </summary>
    public class PsnResponseResult
    {
        public PsnResponseResult(bool isSuccess)
        {
            IsSuccess = isSuccess;
        }

        public bool IsSuccess { get; }
    }
}
