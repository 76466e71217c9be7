using System;

namespace ZALVETIA.Common.Model.Utils
{
    /// <summary>
    /// What a request run through the request facade's safe call gave: its result, or the error it
    /// failed with instead of throwing it.
    /// </summary>
    public class SafeCallResult<T>
    {
        public SafeCallResult(T result)
        {
            Result = result;
            IsSuccess = true;
        }

        public SafeCallResult(Exception error)
        {
            Error = error;
        }

        public bool IsSuccess { get; }

        public T Result { get; }

        public Exception Error { get; }
    }
}
