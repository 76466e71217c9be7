/*
 * Builds navigator containers for scenes that mix the V2 and V3 object models. Migration bridge
 * objects and the game itself are wrapped here directly. Any other source goes first to the V2
 * factory, and if that returns an EmptyContainer it goes to the V3 factory. Both inner factories
 * are given this composite as their factory, so the children they create are dispatched back
 * through it.
 */
using AutomationApi.Migration.V3.Navigator.Container.V2;
using AutomationApi.Migration.V3.Navigator.Container.V3;
using AutomationApi.Navigator.Container;
using AutomationApi.Navigator.Mapping;
using AutomationApi.V2.Navigator.Container;
using AutomationApi.V3.Navigator.Container;
using Monosyne.Scene.V2ToV3Migration;

namespace AutomationApi.Migration.V3.Navigator.Container {
    class ContainerFactoryV2V3 : IContainerFactory {
        private readonly ISceneTypeNameMapping _nameMapping;
        private readonly SceneV2CustomAttributeProvider _v2AttributeProvider;
        private readonly ContainerFactoryV2 _v2Factory;
        private readonly SceneV3CustomAttributeProvider _v3AttributeProvider;
        private readonly ContainerFactoryV3 _v3Factory;

        public ContainerFactoryV2V3(ISceneTypeNameMapping nameMapping) {
            _nameMapping = nameMapping;

            _v2AttributeProvider = new SceneV2CustomAttributeProvider();
            _v3AttributeProvider = new SceneV3CustomAttributeProvider();

            // Passing this instead of an inner factory lets a V2 subtree that reaches a bridge
            // object continue into V3 containers.
            _v2Factory = new ContainerFactoryV2(_nameMapping, _v2AttributeProvider, this);
            _v3Factory = new ContainerFactoryV3(_nameMapping, _v3AttributeProvider, this);
        }

        public IGameComponentContainer CreateGameComponentContainer(object source, IGameComponentContainer parent) {
            if (source == null) {
                return null;
            }
            // Bridge types are matched before delegating. Each one is paired with the attribute
            // provider of the version its container derives from.
            if (source is Node2SceneObject) {
                return new Node2SceneObjectContainer(source as Node2SceneObject, this, _nameMapping, parent, _v3AttributeProvider);
            }
            if (source is SceneObject2Node) {
                return new SceneObject2NodeContainer(source as SceneObject2Node, this, _nameMapping, parent, _v2AttributeProvider);
            }
            if (source is Monosyne.Game) {
                return new GameContainer(source as Monosyne.Game, this, _nameMapping);
            }
            var container = _v2Factory.CreateGameComponentContainer(source, parent);
            // EmptyContainer from the V2 factory triggers the V3 factory, whose result is returned
            // even if it is empty as well.
            if (container is EmptyContainer) {
                return _v3Factory.CreateGameComponentContainer(source, parent);
            }
            return container;
        }
    }
}
