// Stand-in for the engine's Monosyne.Utils.IArrayHolder<T>: a collection read as a plain array of its items.
namespace Monosyne.Utils
{
    public interface IArrayHolder<T>
    {
        T[] Array { get; }
    }
}
