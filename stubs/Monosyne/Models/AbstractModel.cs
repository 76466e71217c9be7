// Stand-in for the engine's Monosyne.Models.AbstractModel: a piece of a node's drawing state (its transform, its
// colour correction) whose world values are worked out from the local ones; a node hands its models down to its
// children in an array indexed by each model type's IntType.
namespace Monosyne.Models
{
    public abstract class AbstractModel
    {
        /// <summary>Works out the world values from the local ones.</summary>
        public abstract void CalculateWorldParams();
    }
}
