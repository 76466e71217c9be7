/*
 * Fires named state-machine transitions on scene elements and applies property changes, both
 * configured by one XML step. Load reads the transition id and property definitions.
 * GetExecutorCore pairs the i-th evaluated transition id and property value with the i-th element
 * id. CreateStateExecuter resolves the transition targets, and GetPropertySet resolves the
 * property targets and value types. More than one executor is wrapped in a group that waits for
 * all of them.
 */
using System;
using System.Collections.Generic;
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
    internal class ComponentTransitionExecuteContainer : ElementExecuteContainer {
        private const string RootSceneId = "root";
        private const string TransitionIdAttribute = "transitionId";
        private const string PropertyCollectionElement = "properties";
        private const string PropertyElement = "property";
        private const string ValueAttribute = "value";
        private const string NameAttribute = "name";
        private const string DataFormatAttribute = "dataFormat";

        public string TransitionId;

        public bool IsInitial { get; set; }

        public Dictionary<string, ComponentProperty> Properties { get; private set; }

        public ComponentTransitionExecuteContainer()
            : base( ExecuteType.ComponentTransition ) {
            Properties = new Dictionary<string, ComponentProperty>();
        }

        public override void Load( XmlNode el ) {
            base.Load( el );

            // Kept as a raw expression and evaluated on each run, so it may expand to one
            // transition id per element.
            TransitionId = el.GetAttributeAsString(TransitionIdAttribute);

            // Property elements are taken from any depth; entries without a name or value are
            // dropped, and a repeated name throws from Dictionary.Add.
            foreach (XmlNode p in el.Descendants(PropertyElement)) {
                string propName = p.Attribute(NameAttribute);
                string propValue = p.Attribute(ValueAttribute);

                if (propName != null && propValue != null) {
                    ComponentProperty p1 = new ComponentProperty { Value = propValue };
                    string propDataFormat = p.Attribute(DataFormatAttribute);

                    if (propDataFormat != null) {
                        p1.DataFormat = propDataFormat;
                    }

                    Properties.Add(propName, p1);
                }
            }
        }

        protected override IEnumerable<IOnceExecute> GetExecutorCore(GameComponent scene, List<string> elements,
                                                                      MinigameEngine.Infrastructure.Executor.Message.MessageContext context) {
            // No element ids means no executors at all, property entries included.
            if (!elements.Any()) {
                return Enumerable.Empty<IOnceExecute>();
            }

            var list = new List<IOnceExecute>();

            List<string> transitioIds = context.EvalAsEnumerable<string>(TransitionId).ToList();
            if (transitioIds.Any()) {
                for (int i = 0; i < elements.Count; i++) {
                    string transitionId = transitioIds.GetValueByIndex(i);
                    string elementId = elements[i];

                    // Only null skips an element here; an empty id still reaches
                    // CreateStateExecuter and throws there.
                    if (transitionId != null) {
                        list.Add(CreateStateExecuter(scene, elementId, transitionId));
                    }
                }
            }

            // Each property contributes one executor per element, with the evaluated value
            // converted to the property's type.
            foreach (KeyValuePair<string, ComponentProperty> prop in Properties) {
                Func<object, string> dataFormater = !string.IsNullOrEmpty(prop.Value.DataFormat) ? prop.Value.DataFormat.GetFormatter() : null;
                List<object> values = context.EvalAsEnumerable<object>(prop.Value.Value, dataFormater).ToList();

                if (values.Any()) {
                    for (var i = 0; i < elements.Count; i++) {
                        object value = values.GetValueByIndex(i);
                        string elementId = elements[i];

                        Tuple<List<GameComponent>, object> set = GetPropertySet(scene, elementId, context.EvalAsString(prop.Key), value);

                        list.Add(new PropertyChangeOnceExecute(set.Item1, set.Item2, context.EvalAsString(prop.Key), isPersistent: true));
                    }
                }
            }

            // Example: one element with a transition and two properties gives three executors,
            // returned as one group waiting for all; a single executor is returned as is.
            if (list.Count > 1) {
                return new IOnceExecute[] { new GroupOnceExecute(list, IsInitial, GroupWaitType.All) };
            } else {
                return list;
            }
        }

        /// <summary>
        /// The element is found only by its unique id, with no fallback search, and a missing
        /// element throws. The transition id is passed on without being checked against the state
        /// machine.
        /// </summary>
        private TransitionOnceExecute CreateStateExecuter(GameComponent scene, string elementId, string transitionId) {
            if (string.IsNullOrEmpty(transitionId))
            {
                throw new ArgumentException(string.Format("The Transition with id: {0} is empty.", transitionId));
            }

            GameComponent component = scene.FindByUniqueId(elementId);

            if (component == null) {
                throw new ArgumentException(string.Format("Can't to find element: {0}", elementId));
            }

            return new TransitionOnceExecute(component.GetStateMachine(), transitionId, IsInitial);
        }

        /// <summary>
        /// Gathers all components sharing the id, or the scene itself for root in any letter case
        /// when nothing matches. It keeps those that expose the property and throws if none do.
        /// </summary>
        private static Tuple<List<GameComponent>, object> GetPropertySet(GameComponent scene, string elementId, string propertyName, object value) {
            var list = scene.FindAllByUniqueId(elementId).ToList();

            if (!list.Any() && string.Compare(elementId, RootSceneId, StringComparison.OrdinalIgnoreCase) == 0) {
                list.Add(scene);
            }

            var result = list.OfType<GameComponent>().Where(x => x.GetPropertyMap().ContainsProperty(propertyName)).ToList();

            if (!result.Any()) {
                throw new ArgumentException(string.Format("There are no elements with id: {0} and property {1}", elementId, propertyName));
            }

            // The value is converted once, for the first match's property type, and shared by
            // every match.
            Type propertyType = result.First().GetPropertyMap().GetPropertyHolder(propertyName).PropertyType.Type;
            object val;

            // Enum names match case-insensitively; other types use Convert.ChangeType, so the text
            // true becomes a Boolean true, and text that does not parse throws.
            if (propertyType.GetTypeInfo().IsEnum) {
                val = Enum.Parse(propertyType, value.ToString(), ignoreCase: true);
            } else {
                val = Convert.ChangeType(value, propertyType);
            }

            return new Tuple<List<GameComponent>, object>(result, val);
        }
    }
}
