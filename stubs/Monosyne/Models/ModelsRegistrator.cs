// Stand-in for the engine's Monosyne.Models.ModelsRegistrator: the model types a node hands down to its children,
// each at its own index (its IntType) of the models array.
namespace Monosyne.Models
{
    public class ModelsRegistrator
    {
        public static readonly ModelsRegistrator DefaultModelsRegistrator = new ModelsRegistrator(TransformModel.IntType, ColorCorrectionModel.IntType);

        private ModelsRegistrator(params int[] types)
        {
            ModelsCount = types.Length;
        }

        /// <summary>The length of a models array.</summary>
        public int ModelsCount { get; }
    }
}
