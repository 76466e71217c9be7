/*
 * Sends a scatter request for an integer selection and returns the ScatterResponse as a task.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.Components.PopupsComponents.Scatter
{
    public interface IScatterGameRequestor
    {
	    Task<ScatterResponse> SendScatterRequestAsync(int selection);
    }
}
