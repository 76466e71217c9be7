/*
 * Chooses the container class for an object taken from the scene. Widgets are tested before plain
 * nodes, so they get WidgetNodeContainer with its touch area. The game gets GameContainer, which
 * receives no parent or attribute provider. Anything else becomes an EmptyContainer.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Components;
using AutomationApi.Navigator.Container;
using AutomationApi.Navigator.Container.CustomAttributes;
using AutomationApi.Navigator.Mapping;
using AbstractNode = Monosyne.Scene.V3.AbstractNode;
using Game = Monosyne.Game;

namespace AutomationApi.V3.Navigator.Container
{
    internal class ContainerFactoryV3 : IContainerFactory
    {
        private readonly IContainerFactory _defaultFactory;
        private readonly ISceneTypeNameMapping _nameMapping;
        private readonly SceneV3CustomAttributeProvider _v3AttributeProvider;

        public ContainerFactoryV3(ISceneTypeNameMapping nameMapping,
            SceneV3CustomAttributeProvider v3AttributeProvider,
            IContainerFactory defaultFactory = null)
        {
            _nameMapping = nameMapping;
            _v3AttributeProvider = v3AttributeProvider;
            // Without an explicit default, the factory passes itself to each container it creates,
            // so child containers are built by this same factory recursively. A caller can supply
            // another factory to take over child creation.
            _defaultFactory = defaultFactory ?? this;
        }

        public IGameComponentContainer CreateGameComponentContainer(object source, IGameComponentContainer parent)
        {
            // A null source yields no container at all rather than an empty one.
            if (source == null) 
            {
                return null;
            }
            if (source is WidgetNode)
            {
                return new WidgetNodeContainer(source as WidgetNode,
                                               _defaultFactory, _nameMapping, parent, _v3AttributeProvider);
            }
            if (source is AbstractNode)
            {
                return new AbstractNodeContainer(source as AbstractNode,
                                                 _defaultFactory, _nameMapping, parent, _v3AttributeProvider);
            }
            if (source is Game)
            {
                return new GameContainer(source as Game,
                                       _defaultFactory, _nameMapping);
            }


            // The source is passed with as GameComponent, so an object of another type reaches
            // EmptyContainer as null.
            return new EmptyContainer(source as GameComponent,
                                      _defaultFactory, _nameMapping, parent, _v3AttributeProvider);
        }
    }
}
