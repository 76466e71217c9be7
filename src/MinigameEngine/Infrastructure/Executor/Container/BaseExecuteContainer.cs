/*
 * Abstract base for containers that turn one XML-configured step into one-shot executors against a
 * scene. GetExecutor stores the resource manager, wraps the round message in a MessageContext and
 * hands scene and context to the subclass's GetExecutorCore. Load reads only the loop flag.
 */
using System.Collections.Generic;
using Monosyne.Components;
using Monosyne.Xml;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;


namespace MinigameEngine.Infrastructure.Executor.Container {
    public abstract class BaseExecuteContainer : IExecuteContainer {
        private const string DataElement = "data";
        private const string LoopAttribute = "loop";
        private const string ExecuteElementTypeAttribute = "type";
        /// <summary>
        /// Set on every GetExecutor call, so it holds a value only inside GetExecutorCore and the
        /// actions it builds.
        /// </summary>
        protected MinigameEngine.Infrastructure.Interface.IResourceManager ResourceManager;


        protected abstract IEnumerable<IOnceExecute> GetExecutorCore( GameComponent scene, MessageContext context );
        
        protected BaseExecuteContainer(ExecuteType type) {
            Type = type;
        }

        public ExecuteType Type { get; private set; }

        public bool IsInitial { get; set; }

        public bool Loop { get; protected set; }

        public virtual IEnumerable<IOnceExecute> GetExecutor( GameComponent scene,
                                                              Messaging.IRoundMessage message, MinigameEngine.Infrastructure.Interface.IResourceManager resourceManager ) {
            ResourceManager = resourceManager;

            var context = new MessageContext( message );

            return GetExecutorCore( scene, context );
        }

        public virtual void Load( XmlNode element ) {
            // Presence alone sets Loop; the attribute's value is never read.
            Loop = element.Attribute( LoopAttribute ) != null;
        }
    }
}
