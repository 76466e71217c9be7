/*
 * Wraps a SceneObject2Node as a V2 container whose last child is whatever the shared factory
 * builds for its Node. Navigation from the V2 tree can therefore pass into the object that Node
 * holds.
 */
using System.Collections.Generic;
using AutomationApi.Navigator.Container;
using AutomationApi.Navigator.Container.CustomAttributes;
using AutomationApi.Navigator.Mapping;
using AutomationApi.V2.Navigator.Container;
using Monosyne.Scene.V2ToV3Migration;

namespace AutomationApi.Migration.V3.Navigator.Container.V2 {
    class SceneObject2NodeContainer : SceneV2Container<SceneObject2Node> {
        public SceneObject2NodeContainer(SceneObject2Node source, IContainerFactory factory, ISceneTypeNameMapping typeNameMapping, 
                                         IGameComponentContainer parent, ICustomAttributeProvider customAttributeProvider) : 
            base(source, factory, typeNameMapping, parent, customAttributeProvider) { }

        public SceneObject2NodeContainer(SceneV2Container<SceneObject2Node> other) : base(other) { }

        public override bool IsMigrationNode {
            get { return true; }
        }

        /// <summary>
        /// Builds the children once. The base fills the list with the usual V2 children, then the
        /// Node container is appended, and later calls return the cached list.
        /// </summary>
        public override IReadOnlyList<IGameComponentContainer> GetChildren() {
            if (Children == null) {
                base.GetChildren();
                // If Node is null, the composite factory returns null, and that null is still
                // appended.
                Children.Add(Factory.CreateGameComponentContainer(_source.Node, this));
            }
            return Children;
        }

        /// <summary>
        /// The container reports itself as the migration parent.
        /// </summary>
        public override IGameComponentContainer GetMigrationParentIfExist() => this;
    }
}
