using System.Collections.Generic;
using System.Linq;

namespace Slots.Common.API.Model.Machine
{
    public class ProgressiveState
    {
        public bool active { get; set; }
        public double betValue { get; set; }
        public List<ProgressiveCheckpoint> checkpoints { get; set; }
        public double coinsPrizePool { get; set; }
        public int currentProgress { get; set; }
        public int id { get; set; }
        public bool isActive { get; set; }
        public int nextProgressiveSize { get; set; }
        public int progressiveSize { get; set; }
        public string progressiveType { get; set; }
        public bool stopped { get; set; }

        /// <summary>
        /// Finds the first checkpoint of the given win type; false when there are no checkpoints or
        /// none of that type.
        /// </summary>
        public bool TryGetCheckpoint(string winType, out ProgressiveCheckpoint checkpoint)
        {
            checkpoint = checkpoints?.FirstOrDefault(i => i.winType == winType);
            return checkpoint != null;
        }
    }
}
