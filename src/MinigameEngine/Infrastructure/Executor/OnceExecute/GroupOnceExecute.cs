/*
 * Starts a set of executors together and raises its own Done once enough of them finish: all of
 * them for GroupWaitType.All, or the first in the list for GroupWaitType.First. _count holds how
 * many completions are still awaited. Each Done handler decrements it and detaches itself from the
 * child that fired.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    internal class GroupOnceExecute : BaseOnceExecute
    {
        private readonly List<IOnceExecute> _executes;
        private int _count;
        private readonly GroupWaitType _waitType;

        public GroupOnceExecute(List<IOnceExecute> executes, bool isInitial, GroupWaitType type = GroupWaitType.All) : base(isInitial)
        {
            _executes = executes;
            _waitType = type;
            // First waits for a single completion, so the counter starts at 1.
            _count = _waitType == GroupWaitType.All ? executes.Count : 1;
        }

        protected override void InternalStart()
        {
            // With First, only the list's first executor is watched, whatever IsInitial is;
            // First() requires a non-empty list.
            if (_waitType == GroupWaitType.First)
            {
                Subscribe(_executes.First(), true);
            }

            for (int i = 0; i < _executes.Count; i++)
            {
                IOnceExecute execute = _executes[i];
                // With All and IsInitial false, nothing is subscribed, so the group never raises
                // Done itself.
                if (IsInitial && _waitType != GroupWaitType.First)
                {
                    Subscribe(execute, true);
                }

                execute.Start();
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            foreach (IOnceExecute execute in _executes)
            {
                // Detaching before disposal means a child that raises Done while disposing no
                // longer reaches this group.
                Subscribe(execute, false);
                execute.Dispose();
            }

            _executes.Clear();
        }

        private void OnOnceDone(object sender, EventArgs e)
        {
            // Example: three executors under All start the count at 3; the third completion brings
            // it to 0 and raises Done once.
            _count--;
            Subscribe(sender as IOnceExecute, false);
            if (_count == 0)
            {
                RaiseDoneEvent();
            }
        }

        private void Subscribe(IOnceExecute execute, bool subscribe)
        {
            if (execute == null)
                return;
            if (subscribe)
            {
                execute.Done += OnOnceDone;
            }
            else
            {
                execute.Done -= OnOnceDone;
            }
        }
    }
}
