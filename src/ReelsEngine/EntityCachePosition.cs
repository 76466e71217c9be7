/*
 * An immutable reel and line pair with value equality, so it can serve as a dictionary or set key.
 */
using System;

namespace ReelsEngine
{
  public class EntityCachePosition : IEquatable<EntityCachePosition>
  {
    public readonly int ReelIndex;
    public readonly int LineIndex;

    public EntityCachePosition(int reelIndex, int lineIndex)
    {
      ReelIndex = reelIndex;
      LineIndex = lineIndex;
    }

    #region IEquatable implementation

    public bool Equals(EntityCachePosition other)
    {
      // other == null compares references here, since the class defines no == operator.
      if (other == null)
      {
        return false;
      }
      if (ReferenceEquals(this, other))
      {
        return true;
      }
      return ReelIndex == other.ReelIndex && LineIndex == other.LineIndex;
    }


    #endregion

    public override bool Equals(object obj)
    {
      if (obj == null)
      {
        return false;
      }
      if (ReferenceEquals(this, obj))
      {
        return true;
      }
      var other = obj as EntityCachePosition;
      return other != null && Equals(other);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        int code = ReelIndex;
        code = (code * 397) ^ LineIndex;
        return code;
      }
    }
  }
}
