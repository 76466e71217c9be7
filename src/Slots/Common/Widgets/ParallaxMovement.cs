namespace Slots.Common.Widgets
{
    /// <summary>
    /// How a parallax scene is laid out: layers that lean to the top right with the front one moving most
    /// (the reel travelers map), or layers around a target in the middle (the palace).
    /// </summary>
    public enum ParallaxMovement
    {
        TopRightFront,
        TargetToCenter
    }
}
