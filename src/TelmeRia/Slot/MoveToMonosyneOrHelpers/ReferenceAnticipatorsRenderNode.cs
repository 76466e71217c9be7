using System.Collections.Generic;
using TelmeRia.Slot.ReferenceAnticipators;
using Monosyne;
using Monosyne.Components;
using Monosyne.Graphics;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.MoveToMonosyneOrHelpers
{
    /// <summary>
    /// The anticipator render as a scene node, so that it can stand in a holder and be ticked: it
    /// draws each anticipator the activators add at that entry's position, as
    /// MovableReferenceRenderNode draws its flights.
    /// </summary>
    public class ReferenceAnticipatorsRenderNode : AbstractNode, IReferenceAnticipatorsRender
    {
        public ReferenceAnticipatorsRenderNode(Game game) : base(game)
        {
        }

        public List<ReferenceAnticipator> Anticipators { get; } = new List<ReferenceAnticipator>();

        public GameComponent GameComponent => this;

        public override void Draw(RenderContext renderContext)
        {
            foreach (var anticipator in Anticipators.ToArray())
            {
                if (anticipator.Anticipator is AbstractNode node)
                {
                    node.TransformModel.Position = anticipator.Position;
                    node.Update(Game.GameTime, TransformModel);
                    node.Draw(renderContext);
                }
            }
        }
    }
}
