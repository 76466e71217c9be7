// Stand-in for the engine's Monosyne.Input.TouchDeviceType: what a touch comes from.
namespace Monosyne.Input
{
    public enum TouchDeviceType
    {
        /// <summary>A touch made up by the game itself, from no device.</summary>
        TDT_UNDEFINED,
        Finger,
        Pointer
    }
}
