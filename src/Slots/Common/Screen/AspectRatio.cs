namespace Slots.Common.Screen
{
    /// <summary>
    /// The shape a scene is laid out for: the wide phone screens, or the squarer 4:3 tablet screens.
    /// </summary>
    public enum AspectRatio
    {
        Aspect16X9,
        Aspect4X3
    }
}
