/*
 * Holds a domino path and its generated values, both as integer lists.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    public class DominoFeatureItem
    {
        public List<int> dominoPath { get; set; }
        public List<int> generatedValues { get; set; }
    }
}
