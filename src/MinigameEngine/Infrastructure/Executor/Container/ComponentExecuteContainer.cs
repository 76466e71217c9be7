/*
 * Builds state-change and property-change executors for a list of scene elements from one XML
 * step. Load reads the event, source state, loop, iteration count and property definitions.
 * GetExecutorCore then pairs the i-th evaluated event id, source state and property value with the
 * i-th element id. CreateStateExecuter resolves and validates state targets, and GetPropertySet
 * resolves property targets and converts values. More than one result is wrapped in a group that
 * waits for every member.
 */
using System;
using System.Collections.Generic;
using Monosyne.Actions;
using Monosyne.Components;
using Monosyne.Fsm;
using Monosyne.Xml;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;
using System.Linq;
using ReelsEngine.V2ToV3Migration;
using Type = System.Type;
using System.Reflection;

namespace MinigameEngine.Infrastructure.Executor.Container {
    public class ComponentExecuteContainer : ElementExecuteContainer {
        private const string RootSceneId = "root";
        private const string EventIdAttribute = "eventId";
        private const string LoopAttribute = "loop";
        private const string IterationsAttribute = "iterations";
        private const string PropertyCollectionElement = "properties";
        private const string PropertyElement = "property";
        private const string ValueAttribute = "value";
        private const string NameAttribute = "name";
        private const string DataFormatAttribute = "dataFormat";
        private const string FromStateAttribute = "fromState";

        /// <summary>
        /// Raw expressions, evaluated on each run through the message context; each may evaluate to
        /// a sequence, matched to elements by position.
        /// </summary>
        public string EventId;
        public string FromState;
        /// <summary>
        /// Defaults to 1 in the constructor and is replaced only when the iterations attribute is
        /// non-empty.
        /// </summary>
        protected int IterationCount;


        public Dictionary<string, ComponentProperty> Properties { get; private set; }

        public ComponentExecuteContainer()
            : base( ExecuteType.ComponentAction ) {
            Properties = new Dictionary<string, ComponentProperty>();
            IterationCount = 1;
        }

        public override void Load( XmlNode el ) {
            base.Load( el );

            EventId = el.GetAttributeAsString( EventIdAttribute );
            // Repeats the base class's presence check on the same attribute, so the result is the
            // same.
            Loop = el.Attribute( LoopAttribute ) != null;
            FromState = el.GetAttributeAsString( FromStateAttribute );
            string interationsAttrValue = el.GetAttributeAsString( IterationsAttribute );
            
            if ( !string.IsNullOrEmpty( interationsAttrValue ) ) {
                // Convert.ToInt32 throws on non-numeric text, so a malformed iterations attribute
                // fails at load time.
                IterationCount = Convert.ToInt32( interationsAttrValue );
            }

            // Descendants matches property elements at any depth, not only inside a properties
            // element.
            foreach( XmlNode p in el.Descendants( PropertyElement ) ) {
                string propName = p.Attribute( NameAttribute );
                string propValue = p.Attribute( ValueAttribute );

                // Entries missing a name or value are skipped; a repeated name makes
                // Dictionary.Add throw.
                if ( propName != null && propValue != null )
                {
                    ComponentProperty p1 = new ComponentProperty { Value = propValue };
                    string propDataFormat = p.Attribute( DataFormatAttribute );

                    if ( propDataFormat != null )
                    {
                        p1.DataFormat = propDataFormat;
                    }

                    Properties.Add( propName, p1 );
                }
            }
        }

        protected override IEnumerable<IOnceExecute> GetExecutorCore( GameComponent scene, List<string> elements,
                                                                      MinigameEngine.Infrastructure.Executor.Message.MessageContext context ) {
            // With no element ids there is nothing to pair values with, so no executor is produced
            // even when properties exist.
            if ( !elements.Any() ) {
                return Enumerable.Empty<IOnceExecute>();
            }

            var list = new List<IOnceExecute>();

            List<string> eventIds = context.EvalAsEnumerable<string>( EventId ).ToList();
            List<string> fromStates = context.EvalAsEnumerable<string>( FromState ).ToList();

            // An element whose position yields a null event id gets no state executor, while the
            // others still do.
            if ( eventIds.Any() ) {
                for ( int i = 0; i < elements.Count; i++ ) {
                    string eventId = eventIds.GetValueByIndex( i );
                    string fromState = fromStates.GetValueByIndex( i );
                    string elementId = elements[i];

                    if ( eventId != null ) {
                        list.Add( CreateStateExecuter( scene, elementId, eventId, fromState, Loop, IterationCount ) );
                    }
                }
            }

            // Every property yields one executor per element, each carrying a value already
            // converted to the property's declared type.
            foreach( KeyValuePair<string, ComponentProperty> prop in Properties ) {
                Func<object, string> dataFormater = !string.IsNullOrEmpty( prop.Value.DataFormat ) ? prop.Value.DataFormat.GetFormatter() : null;
                List<object> values = context.EvalAsEnumerable<object>( prop.Value.Value, dataFormater ).ToList();

                if ( values.Any() ) {
                    for ( var i = 0; i < elements.Count; i++ ) {
                        object value = values.GetValueByIndex( i );
                        string elementId = elements[ i ];

                        // The property name is itself an expression and is evaluated again for the
                        // executor below.
                        Tuple<List<GameComponent>, object> set = GetPropertySet( scene, elementId, context.EvalAsString( prop.Key ), value );

                            list.Add( new PropertyChangeOnceExecute( set.Item1, set.Item2, context.EvalAsString( prop.Key ), isPersistent: true ) );
                    }
                }
            }
            
            // Example: two elements with event ids and one property give four executors, returned
            // as a single group that finishes when all four do; a lone executor is returned
            // unwrapped.
            if ( list.Count > 1 ) {
                return new IOnceExecute[] { new GroupOnceExecute( list, IsInitial, GroupWaitType.All ) };
            } else {
                return list;
            }
        }

        /// <summary>
        /// Finds the element by unique id, or else takes the first result of a search by the event
        /// id, and throws when neither finds one. It also throws when either state id is unknown to
        /// the element's state machine. With a source state it returns a StateFromOnceExecute,
        /// otherwise a StateOnceExecute; both carry the loop flag, iteration count and IsInitial.
        /// </summary>
        private StateOnceExecute CreateStateExecuter( GameComponent scene, string elementId, string eventId, string fromState,
                                                      bool loop, int iteration = 1 ) {
            GameComponent component = scene.FindByUniqueId( elementId ) ??
                                      scene.FindElementsByStateId( eventId ).FirstOrDefault();

            if ( component == null ) {
                throw new ArgumentException( string.Format( "Can't to find element: {0} with state: {1}", elementId, eventId ) );
            }

            AbstractState state = component.GetStateMachine().FindStateById( eventId );

            if ( state == null ) {
                throw new ArgumentException( string.Format( "The element's {0} state machine does not contains state with id: {1}.", elementId, eventId ) );
            }

            if ( !string.IsNullOrEmpty( fromState ) ) {
                AbstractState oldState = component.GetStateMachine().FindStateById( fromState );

                if ( oldState == null ) {
                    throw new ArgumentException( string.Format( "The element's {0} state machine does not contains state with id: {1}.", elementId, fromState ) );
                }

                return new StateFromOnceExecute( component.GetStateMachine(), state, oldState, loop, IsInitial, iteration );
            } else {
                return new StateOnceExecute( component.GetStateMachine(), state, loop, IsInitial, iteration );
            }
        }

        /// <summary>
        /// Collects every component sharing the id. When nothing matches and the id is root in any
        /// letter case, the scene itself is used. It keeps only components exposing the property
        /// and throws if none remain.
        /// </summary>
        private static Tuple<List<GameComponent>, object> GetPropertySet( GameComponent scene, string elementId, string propertyName, object value ) {
            var list = scene.FindAllByUniqueId(elementId).ToList();
            
            if ( !list.Any() && string.Compare( elementId, RootSceneId, StringComparison.OrdinalIgnoreCase ) == 0 ) {
                list.Add( scene );
            }

            var result = list.OfType<GameComponent>().Where( x => x.GetPropertyMap().ContainsProperty( propertyName ) ).ToList();

            if ( !result.Any() ) {
                throw new ArgumentException( string.Format( "There are no elements with id: {0} and property {1}", elementId, propertyName ) );
            }

            // The value is converted once, for the first match's property type, and that one value
            // goes to every match.
            Type propertyType = result.First().GetPropertyMap().GetPropertyHolder( propertyName ).PropertyType.Type;
            object val;

            // Enum names match case-insensitively and Enum.Parse throws on text that names no
            // member; other types go through Convert.ChangeType, so the text 3 becomes the int 3
            // for an Int32 property.
            if ( propertyType.GetTypeInfo().IsEnum )
            {
                val = Enum.Parse( propertyType, value.ToString(), ignoreCase: true );
            } else
            {
                val = Convert.ChangeType( value, propertyType );
            }

            return new Tuple<List<GameComponent>, object>( result, val );
        }
    }
}
