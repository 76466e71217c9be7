// Stand-in for the engine's model array helper (Monosyne.Models): copies a frame's custom models into a buffer that
// a node keeps and reuses.
namespace Monosyne.Models
{
    public static class AbstractModelArrayExtensions
    {
        /// <summary>Copies the source's models into the array, as many as both hold.</summary>
        public static void CopyFrom(this AbstractModel[] models, AbstractModel[] source)
        {
            System.Array.Copy(source, models, System.Math.Min(source.Length, models.Length));
        }
    }
}
