using System;

namespace MinigameEngine.Infrastructure.Executor
{
    /// <summary>
    /// Names the executor element whose steps have all ended.
    /// </summary>
    public class ExecuteArgs : EventArgs
    {
        public ExecuteArgs(string element)
        {
            Element = element;
        }

        public string Element { get; }
    }
}
