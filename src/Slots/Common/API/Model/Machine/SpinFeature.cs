/*
 * Pairs a triggerType string with an untyped list of values.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    public class SpinFeature
    {
        public string triggerType { get; set; }
        public List<object> values { get; set; }
    }
}
