namespace Slots.Common.API.Model.Machine.Features
{
    /// <summary>
    /// The server's description of a bet, such as a machine's minimum bet (ISlotGameStateDataProvider.MinBetInfo).
    /// No part reads its fields.
    /// </summary>
    public class BetInfo
    {
    }
}
