// Stand-in for the engine's Monosyne.Input.SwipeDirection: the way a swipe goes across the screen.
namespace Monosyne.Input
{
    public enum SwipeDirection
    {
        Undefined,
        Left,
        Right,
        Up,
        Down
    }
}
