/*
 * Returns the API cheat request for a given reel index.
 */
namespace TelmeRia.Shared.Slot.CheatArea
{
    public interface ICheatAreaProvider
    {
        Slots.Common.Network.ApiRequests.ApiRequest.Cheat GetCheat(int reelIndex);
    }
}
