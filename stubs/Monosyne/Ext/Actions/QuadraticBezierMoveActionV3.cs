// Stand-in for the engine's Monosyne.Ext.Actions.QuadraticBezierMoveActionV3: moves a node over its duration along
// the quadratic Bezier curve from p0 to p2 bent toward p1.
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace Monosyne.Ext.Actions
{
    public class QuadraticBezierMoveActionV3 : InterpolateIntervalAction<Vector2D>
    {
        public QuadraticBezierMoveActionV3(AbstractNode node, float durationInMilliseconds, Vector2D p0, Vector2D p1, Vector2D p2)
        {
            WithParameters(durationInMilliseconds, p0, p2,
                (start, end, t) => (1 - t) * (1 - t) * start + 2 * (1 - t) * t * p1 + t * t * end);
            ValueChange += position => node.TransformModel.Position = position;
        }
    }
}
