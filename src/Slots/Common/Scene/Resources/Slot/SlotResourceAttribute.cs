namespace Slots.Common.Scene.Resources.Slot
{
    /// <summary>
    /// A scene file taken from the content of the running slot.
    /// </summary>
    public class SlotResourceAttribute : SceneResourceAttribute
    {
        public SlotResourceAttribute(string path, SceneAspect aspect = SceneAspect.None) : base(path, aspect)
        {
        }

        public override bool IsSlotResource => true;
    }
}
