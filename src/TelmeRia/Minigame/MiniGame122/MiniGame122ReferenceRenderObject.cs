using System.Collections.Generic;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Graphics;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Slot.Components.ReferenceAnimation;

namespace TelmeRia.Minigame.MiniGame122
{
    /// <summary>
    /// Draws the bat flights of MiniGame122: each rendered object's node flies in a straight line from its start to its
    /// end position over its duration in milliseconds, drawn in place of the node; a finished flight is no longer drawn.
    /// </summary>
    internal class MiniGame122ReferenceRenderObject : AbstractNode
    {
        public List<ReferenceNode> RenderedObjects { get; } = new List<ReferenceNode>();

        public MiniGame122ReferenceRenderObject(Game game) : base(game)
        {
        }

        public override void Draw(RenderContext renderContext)
        {
            foreach (var item in RenderedObjects)
            {
                if (item.MoveAction == null)
                {
                    item.MoveAction = (MovePositionAction)new MovePositionAction(item.StartPosition, item.EndPosition)
                    {
                        DurationInMilliseconds = (int)item.Duration
                    }
                    .WithInterpolateFunction(Vector2D.LinearInterpolation);
                    item.MoveAction.Begin();
                    item.Node.GetTransformModel().Position = item.StartPosition;
                }
                else if (item.MoveAction.IsDone)
                {
                    continue;
                }

                item.MoveAction.Step((float)Game.GameTime.ElapsedTime.TotalMilliseconds);
                item.Node.GetTransformModel().Position = item.MoveAction.Value;
                item.Node.Update(Game.GameTime, this.GetTransformModel(), this.GetColorCorrectionModel());
                item.Node.Draw(renderContext);
            }
        }
    }
}
