/*
 * Creates reel entities in one of three ways. A single entity can be placed at an explicit
 * position or at a line number. A whole grid can be created at once, given a shift for the first
 * line, and comes back as a list.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Entities;

namespace ReelsEngine.EntityTools
{
    public interface IEntityFactory
    {
        Entity CreateAndInitialize(int reelIndex, int lineIndex
                                   , Vector2D position, int drawableIndex
                                   , uint enumerationIndex);

        Entity CreateAndInitialize(int reelIndex, int lineIndex
                                   , int lineNumber
                                   , int drawableIndex
                                   , uint enumerationIndex);

        IList<Entity> CreateAndInitialize(int fistLineShift);
    }
}
