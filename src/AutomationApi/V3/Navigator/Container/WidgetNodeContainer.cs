/*
 * Container for widget nodes. It inherits all scene-node behaviour and additionally reports the
 * widget's TouchableArea, which is read live from the node on each access.
 */
using Monosyne;
using Monosyne.Scene.V3.Widgets;
using AutomationApi.Navigator.Container;
using AutomationApi.Navigator.Container.CustomAttributes;
using AutomationApi.Navigator.Mapping;

namespace AutomationApi.V3.Navigator.Container
{
    internal class WidgetNodeContainer : SceneV3Container<WidgetNode>
    {
        public WidgetNodeContainer(WidgetNode source,
            IContainerFactory factory,
            ISceneTypeNameMapping typeNameMapping, IGameComponentContainer parent,
            ICustomAttributeProvider customAttributeProvider)
            : base(source, factory, typeNameMapping, parent, customAttributeProvider)
        {
        }

        public WidgetNodeContainer(SceneV3Container<WidgetNode> other)
            : base(other)
        {
        }

        public override Rectangle TouchableArea
        {
            get { return _source.TouchableArea; }        
        }
    }
}
