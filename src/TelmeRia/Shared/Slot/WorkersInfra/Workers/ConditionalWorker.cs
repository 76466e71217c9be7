using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;

namespace TelmeRia.Shared.Slot.WorkersInfra.Workers
{
    /// <summary>
    /// Runs one of two workers: the first when the named condition holds, the second otherwise.
    /// The condition is looked up and asked each time the work starts, not when the worker is built.
    /// </summary>
    public class ConditionalWorker : IWorker
    {
        private readonly IWorker _trueWorker;
        private readonly IWorker _falseWorker;
        private readonly IConditionProvider _conditionProvider;
        private readonly string _conditionName;

        public ConditionalWorker(IWorker trueWorker, IWorker falseWorker, IConditionProvider conditionProvider, string conditionName)
        {
            _trueWorker = trueWorker;
            _falseWorker = falseWorker;
            _conditionProvider = conditionProvider;
            _conditionName = conditionName;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            var condition = _conditionProvider.GetCondition<ICondition>(_conditionName);

            return condition.IsSatisfied() ? _trueWorker.DoWorkAsync(token) : _falseWorker.DoWorkAsync(token);
        }
    }
}
