/*
 * Wires a game to the V2 converter and container factory. The public constructors funnel into the
 * protected ones, with either the game itself or a scene object as the root. The final constructor
 * creates a SceneDtoConverter and a ContainerFactoryV2 that share one name mapping.
 */
using AutomationApi.Navigator.Container;
using AutomationApi.Navigator.Mapping;
using AutomationApi.V2.API;
using AutomationApi.V2.Mapping;
using AutomationApi.V2.Navigator.Container;
using Monosyne;
using Monosyne.Scene.V2;

namespace AutomationApi.V2.Wrapper
{
    internal class GameWrapper : AutomationApi.Wrapper.AbstractGameWrapper
    {
        /// <summary>
        /// The cast to object selects the protected (Game, object) overload instead of this
        /// constructor again.
        /// </summary>
        public GameWrapper(Game game) : this(game, (object)game)
        {
        }

        public GameWrapper(Game game, SceneObject scene) : this(game, (object)scene)
        {
        }

        protected GameWrapper(Game game, object root)
            : this(game, root, new SimpleMonosyneTypeNameMapping())
        {

        }

        /// <summary>
        /// One mapping instance is shared by the converter and the factory, so DTO type names and
        /// container type names agree.
        /// </summary>
        protected GameWrapper(Game game, object root, ISceneTypeNameMapping nameMapping)
            : base(game, root, new SceneDtoConverter(nameMapping), new ContainerFactoryV2(nameMapping, new SceneV2CustomAttributeProvider()))
        {
        }
    }
}
