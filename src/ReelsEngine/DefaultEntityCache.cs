/*
 * Stores one entity per reel and line position in an array of per-reel dictionaries keyed by line
 * index. The reel count given to the constructor fixes the array length. Lines can be added or
 * removed freely within each reel.
 */
using System.Linq;
using System.Collections.Generic;
using Monosyne.Entities;

namespace ReelsEngine
{
  public class DefaultEntityCache : IEntityCache
  {
    private readonly IDictionary<int, Monosyne.Entities.Entity>[] _cache;

    public DefaultEntityCache(int reelCount)
    {
      _cache = new IDictionary<int, Monosyne.Entities.Entity>[reelCount];
      for (int i = 0; i < reelCount; i++)
      {
        _cache[i] = new Dictionary<int, Monosyne.Entities.Entity>();
      }
    }

    #region IEntityCache implementation

    public Entity this[int reelIndex, int lineIndex]
    {
      get
      {
        // Reading a line that holds no entity throws KeyNotFoundException; TryGet is the form that
        // does not throw.
        return _cache[reelIndex][lineIndex];
      }
      set
      {
        _cache[reelIndex][lineIndex] = value;
      }
    }

    public Entity[] this[int reelIndex]
    {
      get
      {
        // Values come in the dictionary's enumeration order, which is not sorted by line index.
        return _cache[reelIndex].Values.ToArray();
      }
    }

    public bool TryGet(int reelIndex, int lineIndex, out Monosyne.Entities.Entity entity)
    {
      if (_cache[reelIndex].ContainsKey(lineIndex))
      {
        entity = this[reelIndex, lineIndex];
        return true;
      }
      entity = null;
      return false;
    }

    public bool Remove(int reelIndex, int lineIndex)
    {
      return _cache[reelIndex].Remove(lineIndex);
    }

    #endregion

  }
}
