/*
 * Shows the Hunter badge with an amount chosen by game mode. The amount comes from the free-spin
 * source when the current response satisfies IsHunterFreeSpins, and from the feature source
 * otherwise. The badge is then shown and set only if BadgeCondition holds. The work is synchronous
 * and returns an already completed task.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot276;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Hunter
{
    public class Slot276HunterBadgeWorker : IWorker
    {
        private readonly Slot276HunterBadgeController _badgeController;
        private readonly Slot276BadgeDataProvider _badgeDataProvider;
        private readonly ICondition _isHunterFreeSpins;
        private readonly ICondition _badgeCondition;

        public Slot276HunterBadgeWorker(
            IResponseProvider<SpinResponse> responseProvider,
            Slot276HunterBadgeController badgeController,
            Slot276BadgeDataProvider badgeDataProvider,
            IConditionProvider conditionProvider)
        {
            _badgeController = badgeController;
            _badgeDataProvider = badgeDataProvider;
            // WrapWithProvider turns the response condition into an ICondition tied to
            // responseProvider, so IsSatisfied is called with no argument.
            _isHunterFreeSpins = conditionProvider.GetCondition<IResponseCondition<SpinResponse>>("IsHunterFreeSpins")
                .WrapWithProvider(responseProvider);
            _badgeCondition = conditionProvider.GetCondition<ICondition>("BadgeCondition");
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            var badgeAmount = _isHunterFreeSpins.IsSatisfied()
                ? _badgeDataProvider.GetBadgeAmountOnFreeSpins()
                : _badgeDataProvider.GetBadgeAmountOnFeature();

            // The amount has already been read at this point, even when the badge stays hidden.
            if (!_badgeCondition.IsSatisfied())
                return Task.CompletedTask;

            _badgeController.Show();
            _badgeController.Set(badgeAmount);

            return Task.CompletedTask;
        }
    }
}
