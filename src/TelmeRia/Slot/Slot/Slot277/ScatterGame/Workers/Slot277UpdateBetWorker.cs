/*
 * Worker that sets the average bet through the average bet controller and finishes synchronously.
 */
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot277.ScatterGame.Workers
{
  public class Slot277UpdateBetWorker : IWorker
  {
    private readonly IAverageBetController _averageBetController;

    public Slot277UpdateBetWorker(IAverageBetController averageBetController)
    {
      this._averageBetController = averageBetController;
    }

    /// <summary>
    /// Returns an already completed task and never reads the token.
    /// </summary>
    public Task DoWorkAsync(CancellationToken token)
    {
      this._averageBetController.SetAverageBet();
      return Task.CompletedTask;
    }
  }
}
