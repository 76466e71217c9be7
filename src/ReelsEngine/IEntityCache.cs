/*
 * Finds entities by reel and line index, gives a per-reel array view, offers a Try-style lookup
 * and reports whether a removal succeeded.
 */
using Monosyne;
using Monosyne.Entities;

namespace ReelsEngine
{
    public interface IEntityCache
    {
        Entity this[int reelIndex, int lineIndex] { get; set; }
        Entity[] this[int reelIndex] { get; }

        bool TryGet(int reelIndex, int lineIndex, out Entity entity);
        bool Remove(int reelIndex, int lineIndex);
    }
}
