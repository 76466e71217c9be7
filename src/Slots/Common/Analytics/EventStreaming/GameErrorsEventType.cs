namespace Slots.Common.Analytics.EventStreaming
{
    /// <summary>
    /// The feature a reported failure belongs to.
    /// </summary>
    public enum GameErrorsEventType
    {
        APPSFLYER_INITIALIZATION_FAILED,
        GameIcon,
        infinity_challenge_adopt,
        infinity_challenge_amusement_park,
        infinity_challenge_octopus,
        infinity_challenge_set_in_stone
    }
}
