/*
 * Wraps the holder scene object that carries a flying icon: "anim", "hide" and "default" state
 * machine events set its look, and child nodes are placed in its "object_holder" container.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot286.JackpotProgression
{
    [SlotResource("slot/stickyicons/icon_bg_holder.object")]
    public class Slot286IconHolderUiControl : UiControl
    {
        /// <summary>
        /// Looked up by id on every access rather than cached.
        /// </summary>
        private ContainerNode Holder => _sceneObject.FindById<ContainerNode>("object_holder");
        public AbstractNode Node => this;

        public Slot286IconHolderUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        public Task AnimAsync(CancellationToken token)
        {
            return _sceneObject.PostStateMachineEventAsync("anim", token);
        }
        
        public Task HideAsync(CancellationToken token)
        {
            return _sceneObject.PostStateMachineEventAsync("hide", token);
        }

        public Task SetDefaultAsync(CancellationToken token)
        {
            return _sceneObject.PostStateMachineEventAsync("default", token);
        }

        public void SetPosition(Vector2D position)
        {
            // Sets this control's own transform; nodes added through Add sit inside it.
            TransformModel.Position = position;
        }

        public void Add(AbstractNode child)
        {
            Holder.AddChild(child);
        }
        
        /// <summary>
        /// The child is removed and disposed, so it must not be used afterwards.
        /// </summary>
        public void Remove(AbstractNode child)
        {
            Holder.RemoveChild(child, ComponentRemoveMode.Dispose);
        }
    }
}
