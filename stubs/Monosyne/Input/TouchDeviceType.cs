// Stand-in for the engine's Monosyne.Input.TouchDeviceType: what a touch comes from.
namespace Monosyne.Input
{
    public enum TouchDeviceType
    {
        Finger,
        Pointer
    }
}
