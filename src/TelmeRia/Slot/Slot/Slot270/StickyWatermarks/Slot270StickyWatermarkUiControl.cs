/*
 * Represents one sticky watermark icon that the movable-icon code can move. It shows its coin
 * amount in a text node, exposes its scene animations by name, and passes state events to its
 * scene object through SetState.
 */
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot270.StickyWatermarks
{
    [SlotResource("slot/sticky_icons/sticky_icons.object")]

    [NotUniquePerMoment(20)]
    public class Slot270StickyWatermarkUiControl : UiControl, Shared.Slot.Components.MovableIcons.IMovableIcon
    {
        private AbstractTextRendererNode _watermarkAmountText;

        /// <summary>
        /// The control itself is the node handed to the movable-icon code.
        /// </summary>
        public AbstractNode Node => this;

        public Slot270StickyWatermarkUiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _watermarkAmountText = FindById<AbstractTextRendererNode>("coin_txt");
        }

        public AbstractIntervalAction GetAnimationByName(string animationName)
        {
            return _sceneObject.GetAnimation(animationName);
        }

        public void SetValue(int amount)
        {
            _watermarkAmountText.TextRenderer.Text = amount.ToString();
        }

        public void SetState(string state)
        {
            _sceneObject.PostStateMachineEvent(state);
        }

        /// <summary>
        /// Stored on its own; nothing in this class ties it to the transform position.
        /// </summary>
        public Point CurrentPosition { get; set; }
    }
}
