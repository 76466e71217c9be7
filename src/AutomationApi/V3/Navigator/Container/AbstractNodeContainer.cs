/*
 * Container for scene nodes that are not widgets. It keeps all the behaviour of SceneV3Container
 * for AbstractNode and only forwards its two constructors to the base.
 */
using Monosyne.Scene.V3;
using AutomationApi.API;
using AutomationApi.Navigator.Container;
using AutomationApi.Navigator.Container.CustomAttributes;
using AutomationApi.Navigator.Mapping;

namespace AutomationApi.V3.Navigator.Container
{
    internal class AbstractNodeContainer : SceneV3Container<AbstractNode>
    {
        public AbstractNodeContainer(AbstractNode source,
            IContainerFactory factory, ISceneTypeNameMapping typeNameMapping,
            IGameComponentContainer parent, ICustomAttributeProvider customAttributeProvider)
            : base(source, factory, typeNameMapping, parent, customAttributeProvider)
        {
        }

        /// <summary>
        /// Copy constructor, forwarded to the base copy constructor.
        /// </summary>
        public AbstractNodeContainer(SceneV3Container<AbstractNode> other) : base(other)
        {
        }
    }
}
