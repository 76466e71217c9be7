/*
 * Serialises work items. Proceed(item) hands an item back for immediate processing only when
 * nothing is busy, and queues it otherwise. The parameterless Proceed, called when the current
 * item finishes, hands out the next queued item or clears the busy flag. IsStop makes both return
 * null, and an item offered while stopped is neither returned nor queued.
 */
#region Usings

using System.Collections.Generic;

#endregion

namespace MinigameEngine.Core.Helpers
{
    public class QueueManager<T> where T : class
    {
        #region Fields

        private readonly Queue<T> _queue = new Queue<T>();

        public bool IsStop;

        #endregion

        #region Properties

        public bool IsBusy { get; private set; }

        #endregion

        #region Public methods

        public T Proceed(T item)
        {
            if (IsStop)
            {
                return null;
            }

            if (IsBusy)
            {
                _queue.Enqueue(item);
                return null;
            }

            IsBusy = true;

            return item;
        }

        public T Proceed()
        {
            if (IsStop)
            {
                return null;
            }

            if (_queue.Count > 0)
            {
                IsBusy = true;

                return _queue.Dequeue();
            }

            IsBusy = false;

            return null;
        }

        /// <summary>
        /// Adds without touching IsBusy, so a queued item only comes out through the parameterless
        /// Proceed.
        /// </summary>
        public void Enqueue(T item)
        {
            _queue.Enqueue(item);
        }

        public void Enqueue(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Enqueue(item);
            }
        }

        public void Clear()
        {
            _queue.Clear();
            IsBusy = false;
        }

        #endregion
    }
}
