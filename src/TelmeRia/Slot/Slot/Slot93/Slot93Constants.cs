/*
 * Holds Slot93 constants: giant, scatter, composite and Hi4 icon ids, the giant line id, an
 * anticipation time and a fly-out speed multiplier.
 */
namespace TelmeRia.Slot.Slot.Slot93;

static class Slot93Constants
{
    public const int GiantIconId = 0;

    public const int GiantIconLineId = 0;

    public const int ScatterIconId = 1;

    public const int AnticipationTime = 1200;

    public const int CompositeIconId = 12;

    public const int Hi4IconId = 3;

    public const float FlyOutSpeedMultiplier = 2.0f;
}
