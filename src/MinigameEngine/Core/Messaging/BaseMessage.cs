/*
 * Plain message base with settable restore flag, result, name and force flag, and no behaviour.
 */
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Core.Messaging
{
    public class BaseMessage : IMessageCore
    {
        public bool IsRestore { get; set; }

        public MessageResult Result { get; set; }

        public string Name { get; set; }

        public bool Force { get; set; }
    }
}
