using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Infrastructure.Executor.OnceExecute;

namespace MinigameEngine.Infrastructure.Executor
{
    /// <summary>
    /// The steps of shared methods, which go on from round to round: a step's SharedArea lists the
    /// rounds (comma-separated) it stays alive in. One instance serves the whole process.
    /// </summary>
    public class SharedExecutes : IDisposable
    {
        private readonly List<IOnceExecute> _executes = new List<IOnceExecute>();

        public static SharedExecutes Instance { get; } = new SharedExecutes();

        public void Add(IOnceExecute execute)
        {
            lock (_executes)
            {
                _executes.Add(execute);
            }
        }

        /// <summary>
        /// Stops the shared steps whose area does not name the round.
        /// </summary>
        public void ClearUnused(string roundName)
        {
            Clear(e => !e.SharedArea.Split(',').Select(r => r.Trim()).Contains(roundName));
        }

        public void Remove(IEnumerable<IOnceExecute> executes)
        {
            var set = new HashSet<IOnceExecute>(executes);
            Clear(set.Contains);
        }

        public void Dispose()
        {
            Clear(e => true);
        }

        private void Clear(Func<IOnceExecute, bool> predicate)
        {
            List<IOnceExecute> cleared;
            lock (_executes)
            {
                cleared = _executes.Where(predicate).ToList();
                _executes.RemoveAll(e => cleared.Contains(e));
            }
            foreach (var execute in cleared)
            {
                execute.Dispose();
            }
        }
    }
}
