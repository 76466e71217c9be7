namespace Slots.Common.Scene.Resources
{
    /// <summary>
    /// A scene resource whose path holds {placeholders} that are resolved when the control is created.
    /// </summary>
    public class DynamicSceneResourceAttribute : SceneResourceAttribute
    {
        public DynamicSceneResourceAttribute(string path, SceneAspect aspect = SceneAspect.None) : base(path, aspect)
        {
        }

        public override bool IsDynamic => true;
    }
}
