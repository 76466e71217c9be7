/*
 * Wraps a Node2SceneObject as a V3 container whose last child is whatever the shared factory
 * builds for its SceneObject. Navigation from the V3 tree can therefore reach the object that
 * SceneObject holds.
 */
using System.Collections.Generic;
using AutomationApi.Navigator.Container;
using AutomationApi.Navigator.Container.CustomAttributes;
using AutomationApi.Navigator.Mapping;
using AutomationApi.V3.Navigator.Container;
using Monosyne.Scene.V2ToV3Migration;

namespace AutomationApi.Migration.V3.Navigator.Container.V3 {
    class Node2SceneObjectContainer : SceneV3Container<Node2SceneObject> {
        public Node2SceneObjectContainer(Node2SceneObject source, IContainerFactory factory, 
                                         ISceneTypeNameMapping typeNameMapping, IGameComponentContainer parent,
                                         ICustomAttributeProvider customAttributeProvider) : 
            base(source, factory, typeNameMapping, parent, customAttributeProvider) { }

        public Node2SceneObjectContainer(SceneV3Container<Node2SceneObject> other) : base(other) { }

        public override bool IsMigrationNode {
            get { return true; }
        }

        /// <summary>
        /// Builds the children on the first call only. The base fills the list with the usual V3
        /// children, then the SceneObject container is appended, and later calls return the cached
        /// list.
        /// </summary>
        public override IReadOnlyList<IGameComponentContainer> GetChildren() {
            if (Children == null) {
                base.GetChildren();
                // If SceneObject is null, the composite factory returns null, and that null is
                // still appended.
                Children.Add(Factory.CreateGameComponentContainer(_source.SceneObject, this));
            }
            return Children;
        }

        /// <summary>
        /// The container reports itself as the migration parent.
        /// </summary>
        public override IGameComponentContainer GetMigrationParentIfExist() => this;
    }
}
