/*
 * Gates one worker behind a named condition that is looked up from the provider on every
 * DoWorkAsync call, so a change to the condition between runs takes effect.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;

namespace TelmeRia.Shared.Slot.WorkersInfra.Workers
{
    /// <summary>
    /// Runs its worker only when the named condition holds; otherwise the work is done at once.
    /// </summary>
    public class SingleConditionalWorker : IWorker
    {
        private readonly IWorker _worker;
        private readonly IConditionProvider _conditionProvider;
        private readonly string _conditionName;

        public SingleConditionalWorker(IWorker worker, IConditionProvider conditionProvider, string conditionName)
        {
            _worker = worker;
            _conditionProvider = conditionProvider;
            _conditionName = conditionName;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            // A false condition returns an already-completed task and never passes the token on,
            // so cancelling has no effect on that run.
            return _conditionProvider.GetCondition<ICondition>(_conditionName).IsSatisfied()
                ? _worker.DoWorkAsync(token)
                : Task.CompletedTask;
        }
    }
}
