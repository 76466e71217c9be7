/*
 * Draws flying reference objects itself. Each frame it walks RenderedObjectsWithAngle and moves
 * each entry's scene node along a linear path from its start to its end, with the stored angle
 * applied. It then updates and draws that node. Slot178ReferenceObjectActivator fills and trims
 * the list. Entries from one activator share one scene node, so that node is placed and drawn once
 * per entry each frame.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Common.ReferenceObjects;
using ReelsEngine.V2ToV3Migration;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Graphics;
using Monosyne.Models;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Components.ReferenceAnimation;

namespace TelmeRia.Slot.Slot.Slot178.Animation.Reference
{
    internal class Slot178MovableReferenceRenderNode : MovableReferenceRenderNode, IReference178FlyingObjectConteiner
    {
        public List<Slot178ReferenceFlyingObject> RenderedObjectsWithAngle { get; }

        public Slot178MovableReferenceRenderNode(Game game) : base(game)
        {
            RenderedObjectsWithAngle = new List<Slot178ReferenceFlyingObject>();
        }

        public override void Draw(RenderContext renderContext)
        {
            if (RenderedObjectsWithAngle.Count == 0) return;

            foreach (var referenced in RenderedObjectsWithAngle)
            {
                // Skips null entries and entries whose scene object is not a ControlNode.
                if (referenced == null) continue;
                var componentNode = referenced.SceneObject as ControlNode;
                if (componentNode == null) continue;
                // The move action is built on the first frame the entry is drawn, so the flight
                // starts when drawing begins, not when the entry was added.
                if (referenced.MoveAction == null)
                {
                    referenced.MoveAction = BuildMoveAction(referenced);
                    referenced.MoveAction.Begin();

                    componentNode.TransformModel.Position = referenced.StartPosition;
                    componentNode.TransformModel.Angle = referenced.Angle;
                }

                // Advances by the frame's elapsed milliseconds; with a 1000 ms duration the node
                // reaches its end after about a second of frames.
                referenced.MoveAction.Step((float) this.Game.GameTime.ElapsedTime.TotalMilliseconds);
                componentNode.TransformModel.Position = referenced.MoveAction.Value;
                componentNode.TransformModel.Angle = referenced.Angle;

                componentNode.Update(Game.GameTime, TransformModel);
                componentNode.Draw(renderContext);
            }
        }

        private MovePositionAction BuildMoveAction(ReferenceSceneObject referenceSceneObject)
        {
            var action = new MovePositionAction(referenceSceneObject.StartPosition, referenceSceneObject.EndPosition);
            // The Duration value is truncated to int and used as milliseconds.
            action.DurationInMilliseconds = (int) referenceSceneObject.Duration;

            return (MovePositionAction) action.WithInterpolateFunction(Vector2D.LinearInterpolation);
        }
    }
}
