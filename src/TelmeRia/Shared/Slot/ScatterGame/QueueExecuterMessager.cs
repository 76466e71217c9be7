using System;
using MinigameEngine.Core;
using MinigameEngine.Core.Helpers;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Configuration;
using MinigameEngine.Infrastructure.Executor;
using Monosyne.Components;
using Monosyne.Xml;
using Slots.Common.Machines;

namespace TelmeRia.Shared.Slot.ScatterGame
{
    /// <summary>
    /// Plays round messages on a scene through an executor file (its Element entries, as a mini game round's
    /// Execute section): a message runs the element of its name, or of its result when unnamed. One message
    /// runs at a time; those that come meanwhile wait their turn. OnMessageEnded is raised when a message
    /// proceeded as the last one has ended.
    /// </summary>
    public class QueueExecuterMessager
    {
        private readonly QueueManager<Tuple<RoundMessage, bool>> _queue = new QueueManager<Tuple<RoundMessage, bool>>();
        private readonly MiniGameExecute _executer;
        private readonly GameComponent _scene;
        private Tuple<RoundMessage, bool> _current;

        public event EventHandler OnMessageEnded;

        public QueueExecuterMessager(IResourceFactory resourceFactory, string executorFile, GameComponent scene)
        {
            _scene = scene;
            _executer = new MiniGameExecute(resourceFactory.Load<Xml>(executorFile).Root,
                new TemplateHolder(new TemplateConfiguration(null, null)), new ResourceFactoryManager(resourceFactory));
            _executer.OnExecuteEnded += OnExecuteEnded;
        }

        public void Proceed(RoundMessage message, bool isLast = false)
        {
            var item = _queue.Proceed(Tuple.Create(message, isLast));
            if (item != null)
            {
                Execute(item);
            }
        }

        /// <summary>
        /// Stops the running message and drops those waiting; nothing more is played or raised.
        /// </summary>
        public void Destroy()
        {
            _queue.IsStop = true;
            _queue.Clear();
            _executer.OnExecuteEnded -= OnExecuteEnded;
            _executer.Dispose();
        }

        /// <summary>
        /// A message whose element the file lacks ends at once.
        /// </summary>
        private void Execute(Tuple<RoundMessage, bool> item)
        {
            _current = item;
            var message = item.Item1;
            var method = string.IsNullOrEmpty(message.Name) ? message.Result.ToString() : message.Name;
            if (!_executer.Execute(_scene, method, message))
            {
                OnExecuteEnded(_executer, new ExecuteArgs(method));
            }
        }

        private void OnExecuteEnded(object sender, ExecuteArgs e)
        {
            var ended = _current;
            var next = _queue.Proceed();
            if (ended.Item2)
            {
                OnMessageEnded?.Invoke(this, EventArgs.Empty);
            }
            if (next != null)
            {
                Execute(next);
            }
        }
    }
}
