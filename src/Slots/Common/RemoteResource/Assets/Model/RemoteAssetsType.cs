namespace Slots.Common.RemoteResource.Assets.Model
{
    /// <summary>
    /// The packages of assets the game downloads when it needs them rather than ships with.
    /// </summary>
    public enum RemoteAssetsType
    {
        ExternalBonusGame,
        InfinityChallengeAdopt,
        InfinityChallengeAmusementPark,
        InfinityChallengeCommonAssets,
        InfinityChallengeOctopus,
        InfinityChallengeSetInStone,
        Jackpot,
        Progress
    }
}
