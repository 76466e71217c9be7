/*
 * Holds a feature's transfer messages together with a ViewReels grid stored as nested integer
 * lists.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine.Features
{
    public class TransferIconsFeature
    {
        public List<TransferIconsMessage> TransferIconsMessages { get; set; }
        public List<List<int>> ViewReels { get; set; }
    }
}
