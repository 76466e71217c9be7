namespace TelmeRia.Minigame.MiniGame166
{
    using Slots.Common.API.Model.Machine;

    public class MiniGame166BonusLevelResponse : BonusLevelResponse
    {
        /// <summary>
        /// Boost entries carried alongside the base bonus response.
        /// </summary>
        public BoostItem[] bonusGameBoostMessages { get; set; }

        public WheelItem[] wheelMessages { get; set; }
    }

    public class BoostItem
    {
        /// <summary>
        /// Index of boost
        /// </summary>
        public int id;

        /// <summary>
        /// Type of boost which should be used to find
        /// </summary>
        public string boostType;

        /// <summary>
        /// Value of boost which should be used to find
        /// </summary>
        public double boostValue;
    }

    /// <summary>
    /// One wheel entry in the response, with its active flag and sector values.
    /// </summary>
    public class WheelItem
    {
        public bool active;

        public double[] values;
    }
}
