/*
 * Runs one coin flight. It asks the factory for a fly control placed at the icon, attaches it
 * under the scene's fly_holder container, plays its fly action on the frame pulse, and then
 * detaches it. The holder's transform is the origin used for the fly angle, and the target node's
 * transform is the aim.
 */
namespace TelmeRia.Slot.Slot.Slot237.Progress {
    using Core.BaseGame;
    using Monosyne;
    using Resources;
    using Scene;
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Monosyne.Components;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
                
    /// <summary>
    /// Процессор приготланных объектов
    /// </summary>
    public class Slot237FlyProgressProcessor : ISlot237FlyProgressProcessor {
        private readonly ISlot237FlyProgressFactory _flyControlFactory;
        private readonly Lazy<ContainerNode> _flyHolder;
        private readonly IFramePulse _pulse;
                
        /// <summary>
        /// Конструктор
        /// </summary>
        public Slot237FlyProgressProcessor(
            ISlot237FlyProgressFactory flyControlFactory,
            ISlotSceneProvider slotSceneProvider,
            IFramePulse pulse)
        {
            _flyControlFactory = flyControlFactory;
            _pulse = pulse;

            // The fly_holder lookup is deferred through Lazy to the first flight, so the slot
            // scene is not searched in the constructor.
            _flyHolder = new Lazy<ContainerNode>(() => slotSceneProvider.SlotScene.FindById<ContainerNode>("fly_holder"));
        }

        /// <inheritdoc />
        public async Task MoveProgressToAsync(IconIndex icon, AbstractNode target, CancellationToken token) {
            var flyHolder = _flyHolder.Value.TransformModel;
            var controlFactory = _flyControlFactory;
            var flyObjectControl = await controlFactory.CreateAsync(icon, flyHolder, target.TransformModel, token);

            // The node is attached only after creation succeeds. If CreateAsync throws, nothing is
            // attached and the finally block is never reached.
            _flyHolder.Value.AddChild(flyObjectControl.Node);
            var flyObjectSceneObject = flyObjectControl.Node;
            try
            {
                await _pulse.StartActionAsync(flyObjectControl.GetFlyAction(target), token);
                // After the flight completes, the control receives the "empty" state-machine event
                // before it is removed.
                flyObjectControl.PostEvent("empty");
            }
            finally
            {
                // Removes the node from the scene after the fly, also when the token is cancelled,
                // so coins do not pile up between spins.
                _flyHolder.Value.RemoveChild(flyObjectSceneObject, ComponentRemoveMode.ByReparent);
            }
        }
    }
}
