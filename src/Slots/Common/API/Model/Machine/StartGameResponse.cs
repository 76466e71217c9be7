using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    public class StartGameResponse
    {
        public bool bonusGameCompleted { get; set; }
        public SpinResult lastSpinResult { get; set; }
        public List<PaytableItem> payTable { get; set; }
    }
}
