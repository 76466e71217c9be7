using System.Collections.Generic;
using Monosyne;
using Monosyne.Models;
using Monosyne.Scene.V3;

namespace Slots.Common.Widgets
{
    /// <summary>
    /// Gives a scene depth: each frame every layer is placed at its start position plus its factor times how
    /// far the binding node (the scrolled content) has moved since it was bound, so a layer with a small
    /// factor trails far behind and one above 1 runs ahead. Updated as a child of the scene or by its owner.
    /// </summary>
    public class ParallaxWidget : ContainerNode
    {
        private readonly List<(ContainerNode Node, Vector2D Start, float Factor)> _layouts =
            new List<(ContainerNode, Vector2D, float)>();
        private ContainerNode _bindingNode;
        private Vector2D _bindingStart;

        public ParallaxWidget(Game game, ParallaxMovement movement) : base(game)
        {
            Movement = movement;
        }

        public ParallaxMovement Movement { get; }

        /// <summary>The node the layers follow; its position when set is where the layers stand at their start.</summary>
        public ContainerNode BindingNode
        {
            get => _bindingNode;
            set
            {
                _bindingNode = value;
                _bindingStart = value?.TransformModel.Position ?? Vector2D.Zero;
            }
        }

        /// <summary>Adds a layer, which starts where it stands now; bounds is the area it covers.</summary>
        public void AddLayout(ContainerNode layout, Rectangle bounds, float factor)
        {
            _layouts.Add((layout, layout.TransformModel.Position, factor));
        }

        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            if (_bindingNode != null)
            {
                var moved = _bindingNode.TransformModel.Position - _bindingStart;
                foreach (var (node, start, factor) in _layouts)
                {
                    node.TransformModel.Position = start + moved * factor;
                }
            }
            base.Update(time, transformModel, customModels);
        }
    }
}
