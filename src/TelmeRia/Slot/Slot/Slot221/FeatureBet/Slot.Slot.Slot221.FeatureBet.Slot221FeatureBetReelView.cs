/*
 * Reel frame control whose scene resource path is filled per feature bet reel id.
 */
namespace TelmeRia.Slot.Slot.Slot221.FeatureBet
{
    using JetBrains.Annotations;
    using Monosyne.Scene.V3;
    using Slots.Common.Scene.Resources.Slot;
    using Slots.Common.Screen;

    [DynamicSlotResource("slot/feature_bet/reel_{0}/scene.object")]
    public class Slot221FeatureBetReelView : UiControl
    {
        public Slot221FeatureBetReelView([NotNull] AbstractNode rootNode)
            : base(rootNode)
        { }
    }
}
