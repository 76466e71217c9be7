/*
 * Orders entities by a UInt32 value that is read from each one through the index given at
 * construction, so a sort puts lower values first and equal values compare as zero.
 */
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Scene.Common;
using System;
using System.Collections.Generic;

namespace ReelsEngine.EntityTools
{
    public class EntityEnumerationComparer : IComparer<Entity> {

        private readonly Index _enumerationIndex;

        public EntityEnumerationComparer(Index enumerationIndex) {
            _enumerationIndex = enumerationIndex;
        }

        public Int32 Compare(Entity x, Entity y)
        {
            var xEnumeration = x.Get<UInt32>(_enumerationIndex);
            var yEnumeration = y.Get<UInt32>(_enumerationIndex);

            // Comparing with > and < rather than subtracting avoids unsigned wraparound, since 1 -
            // 2 as a UInt32 would be a large positive number.
            if (xEnumeration > yEnumeration)
            {
                return 1;
            }
            if (xEnumeration < yEnumeration)
            {
                return -1;
            }

            return 0;
        }
    }
}
