using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core;
using MinigameEngine.Infrastructure.Executor.Container;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Components;
using Monosyne.Xml;

namespace MinigameEngine.Infrastructure.Executor
{
    /// <summary>
    /// Runs a round's Execute methods: the steps of a method one after another, each step once its
    /// awaited (initial) parts are done, then raises OnExecuteEnded. Parts that are not awaited,
    /// such as looping animations, go on until the executor is cleaned up; those of a shared method
    /// are handed to SharedExecutes instead.
    /// </summary>
    public class MiniGameExecute : IDisposable
    {
        private readonly IDictionary<string, Tuple<string, List<List<IExecuteContainer>>>> _methods;
        private readonly IResourceManager _resourceManager;
        private readonly List<IOnceExecute> _executes = new List<IOnceExecute>();
        private readonly List<IOnceExecute> _shared = new List<IOnceExecute>();
        private string _method;
        private string _area;
        private List<List<IExecuteContainer>> _steps;
        private GameComponent _scene;
        private IRoundMessage _message;
        private int _step;
        private int _pending;
        private int _run;

        public MiniGameExecute(XmlNode executeSection, TemplateHolder templateHolder, IResourceManager resourceManager)
        {
            _methods = ExecuteParser.Load(executeSection, templateHolder.TemplateExecute);
            _resourceManager = resourceManager;
        }

        /// <summary>Whether sound steps play; with sound off they end at once.</summary>
        public static bool IsSoundEnabled { get; set; } = true;

        public event EventHandler<ExecuteArgs> OnExecuteEnded;

        /// <summary>
        /// Starts the method; false when the section has no such method, so nothing will end.
        /// </summary>
        public bool Execute(GameComponent scene, string method, IRoundMessage message)
        {
            if (!_methods.TryGetValue(method, out var element))
            {
                return false;
            }
            _run++;
            _method = method;
            _area = element.Item1;
            _steps = element.Item2;
            _scene = scene;
            _message = message;
            _step = 0;
            RunSteps(_run);
            return true;
        }

        /// <summary>
        /// Stops the method running and the parts still going; with all set, also the shared parts
        /// this executor started.
        /// </summary>
        public void CleanUp(bool all)
        {
            _run++;
            _steps = null;
            var executes = _executes.ToList();
            _executes.Clear();
            foreach (var execute in executes)
            {
                execute.Done -= OnDone;
                execute.Dispose();
            }
            foreach (var execute in _shared)
            {
                execute.Done -= OnDone;
            }
            if (all)
            {
                SharedExecutes.Instance.Remove(_shared);
                _shared.Clear();
            }
        }

        public void Dispose()
        {
            CleanUp(true);
            OnExecuteEnded = null;
        }

        private void RunSteps(int run)
        {
            while (run == _run && _step < _steps.Count)
            {
                var executes = _steps[_step].SelectMany(c => c.GetExecutor(_scene, _message, _resourceManager)).ToList();
                _step++;
                // The count holds one more while the parts start, so a part ending at once does not
                // run the next step before its siblings have started.
                _pending = 1;
                foreach (var execute in executes)
                {
                    if (string.IsNullOrEmpty(_area))
                    {
                        _executes.Add(execute);
                    }
                    else
                    {
                        execute.SharedArea = _area;
                        _shared.Add(execute);
                        SharedExecutes.Instance.Add(execute);
                    }
                    if (execute.IsInitial)
                    {
                        _pending++;
                        execute.Done += OnDone;
                    }
                }
                foreach (var execute in executes)
                {
                    execute.Start();
                }
                if (run != _run || --_pending > 0)
                {
                    return;
                }
            }
            if (run == _run)
            {
                _steps = null;
                OnExecuteEnded?.Invoke(this, new ExecuteArgs(_method));
            }
        }

        private void OnDone(object sender, EventArgs e)
        {
            ((IOnceExecute)sender).Done -= OnDone;
            if (--_pending == 0)
            {
                RunSteps(_run);
            }
        }
    }
}
