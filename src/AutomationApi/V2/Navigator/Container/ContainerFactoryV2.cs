/*
 * Creates the container wrapper for a source object: scene objects get a SceneObjectContainer, a
 * Game gets a GameContainer, and anything else gets an EmptyContainer. Every container receives
 * _defaultFactory, which it uses to create its own children, so one factory governs the whole
 * tree.
 */
using AutomationApi.Navigator.Container;
using AutomationApi.Navigator.Container.CustomAttributes;
using AutomationApi.Navigator.Mapping;
using Monosyne;
using Monosyne.Scene.V2;

namespace AutomationApi.V2.Navigator.Container
{
    internal class ContainerFactoryV2 : IContainerFactory
    {
        private readonly IContainerFactory _defaultFactory;
        private readonly ISceneTypeNameMapping _nameMapping;
        private readonly SceneV2CustomAttributeProvider _v2AttributeProvider;

        public ContainerFactoryV2(ISceneTypeNameMapping nameMapping, SceneV2CustomAttributeProvider v2AttributeProvider, IContainerFactory defaulFactory = null)
        {
            _nameMapping = nameMapping;
            _v2AttributeProvider = v2AttributeProvider;
            // Without an explicit default factory, this factory is used for children too, so
            // descendants are built by the same rules.
            _defaultFactory = defaulFactory ?? this;
        }

        public IGameComponentContainer CreateGameComponentContainer(object source, IGameComponentContainer parent)
        {
            if (source == null) return null;

            if (source is SceneObject)
                return new SceneObjectContainer(source as SceneObject, _defaultFactory, _nameMapping, parent, _v2AttributeProvider);

            if (source is Game)
                return new GameContainer(source as Game, _defaultFactory, _nameMapping);

            // as yields null when the source is not a GameComponent, so EmptyContainer may receive
            // null.
            return new EmptyContainer(source as Monosyne.Components.GameComponent, _defaultFactory, _nameMapping, parent, _v2AttributeProvider);
        }
    }
}
