using System;

namespace ZALVETIA.Common.UI.UserInterface.Snaps.Models
{
    /// <summary>
    /// How a snaps popup closed, with the error that made it fail (null unless Failed).
    /// </summary>
    public class SnapsPopUpScreenResult
    {
        public SnapsPopUpScreenResult(SnapsCompletedStatus status, Exception error)
        {
            Status = status;
            Error = error;
        }

        public SnapsCompletedStatus Status { get; }

        public Exception Error { get; }
    }
}
