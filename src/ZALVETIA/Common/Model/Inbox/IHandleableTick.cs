/*
 * One asynchronous tick handler; callers await the returned Task.
 */
using System.Threading.Tasks;

namespace ZALVETIA.Common.Model.Inbox
{
    public interface IHandleableTick
    {
        Task HandleTickAsync();
    }
}
