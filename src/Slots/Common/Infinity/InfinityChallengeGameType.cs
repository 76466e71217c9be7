namespace Slots.Common.Infinity
{
    /// <summary>
    /// The games of the infinity challenge.
    /// </summary>
    public enum InfinityChallengeGameType
    {
        ADOPET,
        AMUSEMENT_PARK,
        OCTOPUS_TREASURE,
        SET_IN_STONE
    }
}
