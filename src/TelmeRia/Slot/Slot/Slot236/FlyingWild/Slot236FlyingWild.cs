using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot236.FlyingWild
{
    /// <summary>
    /// A free-spin wild flying from the wild counter to its cell, where it disappears ("disappear").
    /// </summary>
    [SlotResource("slot/icon/flying_wild/scene.object")]
    [NotUniquePerMoment(15)]
    public class Slot236FlyingWild : UiControl
    {
        public Slot236FlyingWild(AbstractNode rootNode) : base(rootNode)
        {
        }

        public AbstractIntervalAction GetDisappearAction()
        {
            return _sceneObject.PostStateMachineEventAndWait("disappear") ?? new EmptyIntervalAction();
        }
    }
}
