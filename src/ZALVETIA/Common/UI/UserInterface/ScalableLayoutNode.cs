using System;
using Monosyne;
using Monosyne.Models;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;

namespace ZALVETIA.Common.UI.UserInterface
{
    /// <summary>
    /// The scaling node that ScalableLayoutBehavior adds for each bounds layout element of a popup: each
    /// frame it shrinks the element, keeping its proportions, so that it fits in the current projection
    /// (which the orientation fix swaps in portrait); an element that fits keeps scale 1.
    /// </summary>
    public class ScalableLayoutNode : BoundsLayoutElementNode
    {
        private readonly BoundsLayoutElementNode _element;

        public ScalableLayoutNode(BoundsLayoutElementNode element) : base(element.Game)
        {
            _element = element;
        }

        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            var bounds = _element.BoundingRect;
            if (bounds.Width > 0 && bounds.Height > 0)
            {
                var planes = RenderSupport.DefaultProjectionState.Description.Planes;
                var scale = Math.Min(1f, Math.Min(planes.Width / bounds.Width, planes.Height / bounds.Height));
                _element.TransformModel.Scale = new Vector2D(scale, scale);
            }

            base.Update(time, transformModel, customModels);
        }
    }
}
