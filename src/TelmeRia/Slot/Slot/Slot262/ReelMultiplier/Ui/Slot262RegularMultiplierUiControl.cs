using Monosyne.Actions.Interval;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources.Slot;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot262.ReelMultiplier.Ui
{
    [NotUniquePerMoment(15)]
    [SlotResource("slot/clover_fly.object")]
    internal class Slot262RegularMultiplierUiControl : UiControl
    {
        public Slot262RegularMultiplierUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Returns the clip for the row the fly starts from; the scene must hold one "anim_N" clip
        /// per row index passed in.
        /// </summary>
        public AbstractIntervalAction GetAnimation(int lineIndex)
        {
            return _sceneObject.GetAnimation("anim_" + lineIndex);
        }
    }
}
