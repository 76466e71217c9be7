// Stand-in for the engine's Monosyne.Scene.V3.ColorCorrectionNode: a container that colours its children: it hands its tint,
// put over its parent's, down to them in the models array; nothing is drawn.
using Monosyne.Models;

namespace Monosyne.Scene.V3
{
    public class ColorCorrectionNode : ContainerNode
    {
        public ColorCorrectionNode(Game game) : base(game)
        {
        }

        public ColorCorrectionModel ColorCorrectionModel { get; } = new ColorCorrectionModel();

        /// <summary>Puts the node's tint over the one handed down, then hands it on to the children.</summary>
        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            ColorCorrectionModel.Parent = customModels[ColorCorrectionModel.IntType] as ColorCorrectionModel;
            ColorCorrectionModel.CalculateWorldParams();
            var handed = (AbstractModel[]) customModels.Clone();
            handed[ColorCorrectionModel.IntType] = ColorCorrectionModel;
            base.Update(time, transformModel, handed);
        }
    }
}
