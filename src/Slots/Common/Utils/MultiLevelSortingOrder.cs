using System;

namespace Slots.Common.Utils
{
    /// <summary>
    /// Sorting by index arrays compared level by level: {4} and {4, 10} share the first level and stay
    /// together ahead of {9}. Values are marked with MultiLevelIndexes.
    /// </summary>
    public static class MultiLevelSortingOrder
    {
        [AttributeUsage(AttributeTargets.Field)]
        public class MultiLevelIndexesAttribute : Attribute
        {
            public MultiLevelIndexesAttribute(int[] indexes)
            {
                Indexes = indexes;
            }

            public int[] Indexes { get; }
        }
    }
}
