/*
 * Overlay icon for a landed card that can host one fly-card model inside its "card_holder" child
 * node. Attaching a new fly card first detaches and disposes any current one, so at most one is
 * held at a time, and disposing the card disposes its fly card before the base model.
 */
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot199.Models
{
    internal class StaticCardIconModel : OverlayIconModel
    {
        private readonly ContainerNode _flyCardComponentHolder;

        public int Id { get; }

        public FlyCardIconModel FlyCardComponent { get; private set; }

        public StaticCardIconModel(AbstractNode gameComponent,
                                   int positionState,
                                   Rectangle bounds,
                                   Vector2D symbolSize,
                                   IconPositionsModel positionsModel)
            : base(gameComponent, bounds, symbolSize, positionsModel)
        {
            // Id stores the position state, not an asset id, and the provider uses it to choose
            // the fly-card asset.
            Id = positionState;
            // The holder is looked up once, here, in the loaded icon scene, and is reused for
            // every later attach and detach.
            _flyCardComponentHolder = Icon.FindById<ContainerNode>("card_holder");
        }

        public void AttachFlyCardComponent(FlyCardIconModel component)
        {
            // A null component is ignored, and any fly card already attached stays in place.
            if (component == null)
                return;
            
            DetachFlyCardComponent();
            
            FlyCardComponent = component;
            _flyCardComponentHolder.AddChild(FlyCardComponent.IconGameComponent);
        }
        
        public void DetachFlyCardComponent()
        {
            if (FlyCardComponent == null)
                return;
            
            // The node is removed with the Dispose mode and the model is disposed too, so a
            // detached fly card cannot be attached again.
            _flyCardComponentHolder.RemoveChild(FlyCardComponent.IconGameComponent, ComponentRemoveMode.Dispose);
            FlyCardComponent.Dispose();
            FlyCardComponent = null;
        }

        public override void Dispose()
        {
            DetachFlyCardComponent();
            
            base.Dispose();
        }
    }
}
