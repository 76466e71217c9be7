/*
 * Declares a disposable contest data source that raises WinnerEvent with a WinningHistoryItem.
 */
using System;
using Slots.Common.API.Model.Contests;

namespace ZALVETIA.Common.UserInterface.Contests.Data
{
    public interface IContestsDataProvider : IDisposable
    {
        event Action<WinningHistoryItem> WinnerEvent;
    }
}
