namespace ZALVETIA.Common.DragonRun.Models
{
    /// <summary>
    /// Represents state of Dragon. 
    /// </summary>
    public enum DragonRunDragonState
    {
        /// <summary>
        /// The values are explicit, so stored or transmitted integers stay stable if members are
        /// reordered.
        /// </summary>
        Sleepy = 0,
        Angry = 1,
        Furious = 2
    }
}
