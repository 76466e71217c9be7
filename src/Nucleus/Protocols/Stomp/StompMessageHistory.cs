/*
 * Keeps the most recent message ids in a fixed-size first-in first-out window, so callers can ask
 * whether an id was seen lately.
 */
using System.Collections.Generic;

namespace Nucleus.Protocols.Stomp
{
    public class StompMessageHistory
    {
        private const int HistoryCapacity = 100;

        private readonly int _capacity;
        private readonly Queue<string> _queue;

        public StompMessageHistory(int capacity = HistoryCapacity)
        {
            _capacity = capacity;
            _queue = new Queue<string>(capacity);
        }

        public void Add(string messageId)
        {
            // When the window is full, the oldest id is dropped first. With a capacity of 100,
            // adding the 101st id removes the first. Repeated ids are stored again.
            if (_queue.Count >= _capacity)
            {
                _queue.Dequeue();
            }
            _queue.Enqueue(messageId);
        }

        public bool Contains(string messageId)
        {
            return _queue.Contains(messageId);
        }
    }
}
