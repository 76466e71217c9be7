// Stand-in for the engine's Monosyne.Graphics.States.ProjectionDescription: the planes of a 2D projection.
namespace Monosyne.Graphics.States
{
    public struct ProjectionDescription
    {
        /// <summary>The game area the projection shows.</summary>
        public RectangleF Planes { get; set; }
    }
}
