using System;
using System.Collections.Generic;
using MinigameEngine.Infrastructure.Executor.Message;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Infrastructure.Parameters
{
    /// <summary>
    /// Gives each round message the configured parameters as round data, so the round's steps can
    /// name them. A value may be an expression over the message's own data, such as "{TotalWin}".
    /// </summary>
    public class ParametersProcessor : IDisposable
    {
        private readonly List<ParameterConfiguration> _parameters;

        public ParametersProcessor(IEnumerable<ParameterConfiguration> parameters)
        {
            _parameters = new List<ParameterConfiguration>(parameters);
        }

        /// <summary>
        /// Parameters added later win over earlier ones of the same name, as a round's own
        /// parameters win over the templates'.
        /// </summary>
        public void Add(IEnumerable<ParameterConfiguration> parameters)
        {
            _parameters.AddRange(parameters);
        }

        /// <summary>
        /// Data the message already carries is kept: the parameters only fill in what the game has
        /// not set.
        /// </summary>
        public void ProceedMessage(IRoundMessage message)
        {
            var context = new MessageContext(message);
            var values = new Dictionary<string, object>();
            foreach (var parameter in _parameters)
            {
                if (message.GetPropertyValue(parameter.Name) == null)
                {
                    values[parameter.Name] = context.Eval(parameter.Value);
                }
            }

            foreach (var value in values)
            {
                message.SetValue(value.Key, value.Value);
            }
        }

        public void Dispose()
        {
            _parameters.Clear();
        }
    }
}
