using System;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot199.Models
{
    /// <summary>
    /// An icon drawn over the reels: its node, the cells it covers (IconBounds, in reels and lines) and
    /// the place it takes there once SetPosition has run.
    /// </summary>
    internal class OverlayIconModel : IActionStateProvider, IDisposable
    {
        public AbstractNode IconGameComponent { get; }

        /// <summary>
        /// The icon's node.
        /// </summary>
        public AbstractNode Icon => IconGameComponent;

        public Rectangle IconBounds { get; }

        public Vector2D SymbolSize { get; }

        public IconPositionsModel PositionModel { get; }

        /// <summary>
        /// Set while the icon's node is in the icons holder.
        /// </summary>
        public bool IsActive { get; set; }

        public bool IsAttachedToPosition { get; private set; }

        /// <summary>
        /// The icon's top left corner over the reels: its first cell times the symbol size.
        /// </summary>
        public Vector2D Position => new Vector2D(IconBounds.X * SymbolSize.X, IconBounds.Y * SymbolSize.Y);

        public OverlayIconModel(AbstractNode gameComponent, Rectangle bounds, Vector2D symbolSize, IconPositionsModel positionsModel)
        {
            IconGameComponent = gameComponent;
            IconBounds = bounds;
            SymbolSize = symbolSize;
            PositionModel = positionsModel;
        }

        public void SetPosition()
        {
            IconGameComponent.TransformModel.Position = Position;
            IsAttachedToPosition = true;
        }

        /// <summary>
        /// Posts the state to the icon's state machine; the action lasts as long as the state's animation.
        /// </summary>
        public AbstractIntervalAction GetActionByState(string state)
        {
            return IconGameComponent.PostStateMachineEventAndWait(state);
        }

        /// <summary>
        /// Frees the icon's node; take it out of the holder first.
        /// </summary>
        public virtual void Dispose()
        {
            IsActive = false;
            IsAttachedToPosition = false;
            IconGameComponent.Dispose();
        }
    }
}
