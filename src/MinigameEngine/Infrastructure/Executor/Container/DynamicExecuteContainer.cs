/*
 * Runs an action handed over at runtime in the round message, picked out by the name read from
 * XML.
 */
using System.Collections.Generic;
using Monosyne.Components;
using Monosyne.Xml;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;

namespace MinigameEngine.Infrastructure.Executor.Container {
    internal class DynamicExecuteContainer : BaseExecuteContainer {
        private const string ActionNameAttribute = "name";

        protected string ActionName;
        
        public DynamicExecuteContainer()
            : base( ExecuteType.DynamicAction ) {

        }
        
        protected override IEnumerable<IOnceExecute> GetExecutorCore( GameComponent scene, MessageContext context ) {
            // A missing action map, or a name not in it, yields no executor rather than an error.
            if ( context.Message.DynamicActions != null && context.Message.DynamicActions.ContainsKey( ActionName ) ) {
                var action = context.Message.DynamicActions[ActionName];

                yield return new ActionOnceExecute( action, scene, IsInitial );
            }
        }

        /// <summary>
        /// Base Load is not called, so Loop stays false for this container whatever the XML says.
        /// </summary>
        public override void Load( XmlNode element ) {
            ActionName = element.GetAttributeAsString( ActionNameAttribute );
        }
    }
}
