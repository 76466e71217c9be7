using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Graphics;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.SlotCommon.Slot122.ReferenceObjects
{
    /// <summary>
    /// Draws Slot122's bat flights (Slot122ReferenceBatActivator's rendered objects): each flight's node is drawn
    /// in place on the quadratic Bezier curve from its start to its end bent toward its middle, scaled from its
    /// start to its end scale; a flight that has arrived stays at its end until it is taken out. The frames are
    /// counted when the tickable object updates it.
    /// </summary>
    public class Slot122ReferenceRenderObjectWithScaleAndBezierMoving : AbstractNode
    {
        public List<ReferenceComplexSceneObject> RenderedObjects { get; } = new List<ReferenceComplexSceneObject>();

        public Slot122ReferenceRenderObjectWithScaleAndBezierMoving(Game game) : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            foreach (var item in RenderedObjects)
            {
                item.Elapsed += (float)gameTime.ElapsedTime.TotalMilliseconds;
            }

            base.Update(gameTime);
        }

        public override void Draw(RenderContext renderContext)
        {
            foreach (var item in RenderedObjects.ToArray())
            {
                var move = item.MoveDuration > 0 ? Math.Min(item.Elapsed / item.MoveDuration, 1f) : 1f;
                var scale = item.ScaleDuration > 0 ? Math.Min(item.Elapsed / item.ScaleDuration, 1f) : 1f;
                item.SceneObject.TransformModel.Position = Vector2D.SquaredBezierInterpolation(item.StartPosition, item.MiddlePosition, item.EndPosition, move);
                item.SceneObject.TransformModel.Scale = Vector2D.LinearInterpolation(item.StartScale, item.EndScale, scale);
                item.SceneObject.Update(Game.GameTime, TransformModel, EmptyModelCollection);
                item.SceneObject.Draw(renderContext);
            }
        }
    }
}
