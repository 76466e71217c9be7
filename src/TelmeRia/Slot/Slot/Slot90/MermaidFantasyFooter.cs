/*
 * Footer that centers the free-spin border indicator horizontally, halfway between a placeholder
 * node's position in scene space and a contest panel width.
 */
using TelmeRia.Slot.Footer;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot90
{
    class MermaidFantasyFooter : SpinStopFooter
    {
        const string PLACEHOLDER = "indicator_holder";

        public MermaidFantasyFooter(bool autoSpinEnabled, IEventAggregator eventAggregator)
            : base(autoSpinEnabled, eventAggregator)
        { }

        public void OffSetFsBorder(GameComponent gameScene, AbstractNode slotScene, int contestPanelWidth)
        {
            // The origin is set to half the indicator's width, so the Position set below marks the
            // indicator's horizontal center.
            SlotFooter.BorderIndicator.TransformModel.Origin = new Vector2D(
                SlotFooter.BorderIndicator.BoundingRect.Width / 2,
                0);

            var placeholder = slotScene.BfSearch<ControlNode>(PLACEHOLDER);
            // The average of the placeholder X and the panel width. For example, placeholder at
            // 1200 and width 400 gives 800.
            var worldX = (GetWorldPosition(gameScene, placeholder).X + contestPanelWidth) / 2;
            SlotFooter.BorderIndicator.TransformModel.Position = new Vector2D(
                worldX,
                SlotFooter.BorderIndicator.TransformModel.Position.Y);     
        }

        /// <summary>
        /// Adds up the node's and each ancestor's Position until it reaches gameScene. Only
        /// translations are summed; scale and rotation are ignored.
        /// </summary>
        private Vector2D GetWorldPosition(GameComponent gameScene, ControlNode sceneObject)
        {
            Vector2D position = sceneObject.TransformModel.Position;
            var parent = sceneObject.Parent;
            while (!parent.Equals(gameScene))
            {
                position += parent.TransformModel.Position;
                parent = parent.Parent;
            }

            return position;
        }
    }
}
