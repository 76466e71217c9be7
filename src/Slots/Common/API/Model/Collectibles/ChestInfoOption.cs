using System.Collections.Generic;

namespace Slots.Common.API.Model.Collectibles
{
    public class ChestInfoOption
    {
        public List<ChestInfo> ChestInfo { get; set; }
        public ChestOption ChestOption { get; set; }
    }
}
