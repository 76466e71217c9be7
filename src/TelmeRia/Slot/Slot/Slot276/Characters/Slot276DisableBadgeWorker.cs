/*
 * Worker step that resets the hunter badge controller to its default state. It completes
 * synchronously and does not use the token.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276.Characters.Hunter;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276DisableBadgeWorker : IWorker
    {
        private readonly Slot276HunterBadgeController _badgeController;
        private readonly ICondition _isFreeSpinsNext;

        public Slot276DisableBadgeWorker(Slot276HunterBadgeController badgeController)
        {
            _badgeController = badgeController;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            _badgeController.Default();
            return Task.CompletedTask;
        }
    }
}
