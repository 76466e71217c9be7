namespace Slots.Common.StagesBase
{
    /// <summary>
    /// How a view behaves when the device is held in portrait.
    /// </summary>
    public enum OrientationInPortrait
    {
        Default,
        AlwaysVertically,
        Both,
        Clockwise90,
        DirectionAndOppositeToSide,
        FIT_BY_WIDTH,
        Landscape,
        LandscapeOnly,
        LockPortait,
        OnBottom,
        PhoneVertical,
        PortraitOnly,
        Reverse,
        RotateClockwise,
        ScaleToFit,
        Supported,
        Top,
        UnderControl,
        Up,
        Vertical
    }
}
