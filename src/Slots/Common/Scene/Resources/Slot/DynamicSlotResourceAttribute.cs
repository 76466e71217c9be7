namespace Slots.Common.Scene.Resources.Slot
{
    /// <summary>
    /// A slot scene file whose path holds {placeholders} resolved when the control is created.
    /// </summary>
    public class DynamicSlotResourceAttribute : SlotResourceAttribute
    {
        public DynamicSlotResourceAttribute(string path, SceneAspect aspect = SceneAspect.None) : base(path, aspect)
        {
        }

        public override bool IsDynamic => true;
    }
}
