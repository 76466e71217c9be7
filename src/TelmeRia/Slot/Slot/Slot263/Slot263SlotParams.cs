/*
 * In its constructor, sets this slot's graphics parameters: V3 scenes, detailed footer, the global
 * provider factory and four lines. It also supplies a SeparatedResourceNameConvention for resource
 * names.
 */
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot263
{
    class Slot263SlotParams : DefaultGraphicsSlotParams
    {
        public Slot263SlotParams()
        {
            SceneVersion = ContentSystem.Scenes.SceneVersion.V3;
            FooterType = FooterType.Detailed;
            UseGlobalProviderFactory = true;
            LineCount = 4;
        }

        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }
    }
}
