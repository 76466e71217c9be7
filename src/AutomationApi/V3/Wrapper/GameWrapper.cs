/*
 * Wraps a game for automation, with its root set to either the game itself or a given scene node.
 * Constructors chain down to one that creates a SimpleMonosyneTypeNameMapping by default. That
 * mapping is shared by the DTO converter and the container factory, so both name types the same
 * way. Each wrapper gets its own attribute provider.
 */
using AutomationApi.Navigator.Mapping;
using AutomationApi.Navigator.Container;
using AutomationApi.Wrapper;
using AutomationApi.V3.API;
using AutomationApi.V3.Navigator.Container;
using AutomationApi.V3.Mapping;
using Monosyne.Scene.V3;

namespace AutomationApi.V3.Wrapper
{
    internal class GameWrapper : AbstractGameWrapper
    {
        public GameWrapper(Monosyne.Game game) : this(game, (object) game)
        {
        }
        public GameWrapper(Monosyne.Game game, AbstractNode node) : this(game, (object) node)
        {
        }

        protected GameWrapper(Monosyne.Game game, object root)
            : this(game, root, new SimpleMonosyneTypeNameMapping())
        {
        }

        protected GameWrapper(Monosyne.Game game, object root,
                              ISceneTypeNameMapping nameMapping)
            : base(game, root, new SceneDtoConverter(nameMapping),
                   new ContainerFactoryV3(nameMapping, new SceneV3CustomAttributeProvider()))
        {}
    }
}
