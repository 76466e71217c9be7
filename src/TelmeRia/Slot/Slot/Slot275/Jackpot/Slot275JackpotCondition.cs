/*
 * Decides whether to enter the Jackpot state. A spin qualifies only when its result holds a
 * trigger icon, at least one jackpot icon and a positive TotalFreeSpins. The previous response is
 * ignored.
 */
namespace TelmeRia.Slot.Slot.Slot275.Jackpot;

using Core;
using Core.Conditions;
using Core.ReelNetAPI;
using Slot275.Config;
using Monosyne.Ext;

public class Slot275JackpotCondition<TResponse> : IResponseCondition<TResponse> 
    where TResponse : SpinResponse
{
    private readonly Slot275IconsConfig _config;

    public Slot275JackpotCondition(Slot275IconsConfig config)
    {
        _config = config;
    }

    public bool IsSatisfied(TResponse current, TResponse previous)
    {
        return !current.FindIcons(_config.JackpotTriggerId).IsNullOrEmpty() &&
               !current.FindIcons(_config.JackpotIcons).IsNullOrEmpty() &&
               current.TotalFreeSpins > 0;
    }
}
