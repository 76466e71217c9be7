// Stand-in for the engine's Monosyne.RectangleExtension: helpers over rectangles passed by reference.
namespace Monosyne
{
    public static class RectangleExtension
    {
        public static bool IsEmpty(ref Rectangle rectangle) => rectangle.IsEmpty();
    }
}
