using System.Collections.Generic;
using Monosyne;
using Monosyne.Graphics;
using Monosyne.Scene.V3;

namespace TelmeRia.Shared.Slot.Common.ReferenceObjects
{
    /// <summary>
    /// Draws one scene object at every node of Positions, so a single animation shows in several
    /// places at once; with no positions nothing is drawn.
    /// </summary>
    public class ReferenceNode : ContainerNode
    {
        protected readonly AbstractNode DrawObject;

        public List<AbstractNode> Positions { get; } = new List<AbstractNode>();

        public ReferenceNode(Game game, AbstractNode drawObject) : base(game)
        {
            DrawObject = drawObject;
        }

        public override void Draw(RenderContext renderContext)
        {
            foreach (var position in Positions.ToArray())
            {
                DrawObject.TransformModel.Position = CalculateWorldToLocal(position.CalculateLocalToWorld(Vector2D.Zero));
                DrawObject.Update(Game.GameTime, TransformModel, EmptyModelCollection);
                DrawObject.Draw(renderContext);
            }
        }
    }
}
