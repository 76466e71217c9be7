using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// The scene node that holds a feature animation of FeatureAnimComponent; the component disposes it, and
    /// with it the animation, when it is disposed.
    /// </summary>
    public class SlotFeatureHolder : ContainerNode
    {
        public SlotFeatureHolder(Game game) : base(game)
        {
        }
    }
}
