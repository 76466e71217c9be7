/*
 * Game wrapper for scenes mixing V2 and V3 objects. The public constructors accept a game, a
 * SceneObject or an AbstractNode as root and pass it on as a plain object. One name mapping,
 * SimpleEvteroTypeNameMapping by default, is shared by the DTO converter and the composite
 * container factory.
 */
using AutomationApi.Migration.V3.API;
using AutomationApi.Migration.V3.Navigator.Container;
using AutomationApi.Migration.V3.Navigator.Mapping;
using AutomationApi.Navigator.Mapping;
using AutomationApi.V2.Navigator.Container;
using AutomationApi.V3.Navigator.Container;
using AutomationApi.Wrapper;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;

namespace AutomationApi.Migration.V3.Wrapper {
    class GameWrapperMigrationV3 : AbstractGameWrapper {
        /// <summary>
        /// The cast to object makes overload resolution pick the internal root constructor, with
        /// the game itself as root.
        /// </summary>
        public GameWrapperMigrationV3(Monosyne.Game game) : this(game, (object)game) { }
        public GameWrapperMigrationV3(Monosyne.Game game, SceneObject scene) : this(game, (object)scene) { }
        public GameWrapperMigrationV3(Monosyne.Game game, AbstractNode node) : this(game, (object)node) { }

        internal GameWrapperMigrationV3(Monosyne.Game game, object root) : this(game, root, new SimpleEvteroTypeNameMapping()) { }

        internal GameWrapperMigrationV3(Monosyne.Game game, object root, ISceneTypeNameMapping nameMapping) : base(game, root, new SceneDtoConverterMigrationV3(nameMapping), new ContainerFactoryV2V3(nameMapping)) { }
    }
}
