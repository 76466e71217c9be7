/*
 * Mutable holder for a user's scores by key, a progress value, a lane id and a capacity-reached
 * flag.
 */
using System.Collections.Generic;

namespace ZALVETIA.Common.Model.Challenges
{
    public class UserState
    {
        public Dictionary<string, int> Scores { get; set; }
        
        public double ProgressValue { get; set; }
        
        public string LaneId { get; set; }
        
        public bool CapacityReached { get; set; }
    }
}
