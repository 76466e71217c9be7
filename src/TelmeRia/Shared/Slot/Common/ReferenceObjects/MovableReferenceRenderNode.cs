using System.Collections.Generic;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Graphics;
using Monosyne.Scene.V3;

namespace TelmeRia.Shared.Slot.Common.ReferenceObjects
{
    /// <summary>
    /// Draws every flight it holds: each frame a flight's scene object moves on in a straight line
    /// from its start to its end position, by the frame's elapsed time, and is drawn there. One scene
    /// object can so be drawn in several flights at once. A flight stays (at its end) until removed.
    /// </summary>
    public class MovableReferenceRenderNode : AbstractNode
    {
        public List<ReferenceSceneObject> RenderedObjects { get; } = new List<ReferenceSceneObject>();

        public MovableReferenceRenderNode(Game game) : base(game)
        {
        }

        public override void Draw(RenderContext renderContext)
        {
            foreach (var referenced in RenderedObjects.ToArray())
            {
                if (referenced.SceneObject == null)
                {
                    continue;
                }

                if (referenced.MoveAction == null)
                {
                    referenced.MoveAction = new InterpolateIntervalAction<Vector2D>().WithParameters(referenced.Duration,
                        referenced.StartPosition, referenced.EndPosition, Vector2D.LinearInterpolation);
                    referenced.MoveAction.Begin();
                }

                referenced.MoveAction.Step((float) Game.GameTime.ElapsedTime.TotalMilliseconds);
                referenced.SceneObject.TransformModel.Position = referenced.MoveAction.Value;
                referenced.SceneObject.Update(Game.GameTime, TransformModel, EmptyModelCollection);
                referenced.SceneObject.Draw(renderContext);
            }
        }
    }
}
