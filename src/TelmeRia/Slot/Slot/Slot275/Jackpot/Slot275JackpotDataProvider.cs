/*
 * Computes jackpot figures from the start-game response, the latest spin response and the current
 * bet. A jackpot's amount is a checkpoint multiplier scaled by the bet, plus that jackpot's prize
 * pool. The won jackpot is the progressive state whose progress has reached 1. The rare win is
 * derived from the free-spins amount and the out-of-line icons.
 */
namespace TelmeRia.Slot.Slot.Slot275.Jackpot;

using System;
using System.Linq;
using Core.ReelNetAPI;
using Slot275.Config;
using Shared.Managers;
using Shared.Slot.EnvironmentComponents.Decorators;
using Slots.Common.API.Model.Machine.Features;

internal class Slot275JackpotDataProvider : ISlot275JackpotDataProvider
{
    private readonly Slot275IconsConfig _config;
    private readonly IBetManagerProvider _betProvider; 
    private readonly IStartGameResponseProvider _startProvider;
    private readonly IResponseProvider<SpinResponse> _spinProvider;
    
    /// <summary>
    /// Only the checkpoint with this win type supplies the multiplier, and First throws if no
    /// checkpoint matches.
    /// </summary>
    private string UsedWinType => "COLLECT_TOTAL_BET_MULTIPLIER_TO_CALCULATE_SPIN_RESULT";
    
    public Slot275JackpotDataProvider(
        IStartGameResponseProvider startProvider,
        IResponseProvider<SpinResponse> spinProvider,
        IBetManagerProvider betProvider, 
        Slot275IconsConfig config)
    {
        _startProvider = startProvider;
        _spinProvider = spinProvider;
        _betProvider = betProvider;
        _config = config;
    }
    
    public long GetJackpotAmountById(int id, bool collected = false)
    {
        var schedule = _startProvider.Response.SpinResponse
            .GetProgressiveState(id).checkpoints
            .First(x => x.winType == UsedWinType).ValueAsDouble();
        // Uses the prize pool from the latest spin when there is a current response, and otherwise
        // falls back to the start-game response.
        var prize =  _spinProvider.Current?.GetProgressiveState(id).coinsPrizePool 
                     ?? _startProvider.Response.SpinResponse.GetProgressiveState(id).coinsPrizePool;
        
        // With multiplier 50, TotalFeatureValue 2000 and pool 1200, the result is floor(100000 +
        // 1200) = 101200. When collected is true, the pool is left out and the result is 100000.
        return (long) Math.Floor(schedule * _betProvider.BetManager.TotalFeatureValue + (collected ? 0 : prize));
    }

    public Slot275JackpotData GetWinJackpotData()
    {
        var winJackpot = _spinProvider.Current.GetProgressiveStates()
            .FirstOrDefault(x => x.currentProgress == 1);
        
        // No state at progress 1, or a negative id, yields the (0, 0) data.
        if (winJackpot == null || winJackpot.id < 0)
        {
            return new Slot275JackpotData(0, 0);
        }
        
        var id = winJackpot.id;
        var value = GetJackpotAmountById(id);

        return new Slot275JackpotData(id, value);
    }

    public long GetRareWin()
    {
        var allIcons = _spinProvider.Current.FindIcons(_config.OutOfLineIconId);
        var value = _spinProvider.Current.GetFreeSpinsInfoFeature()
                        .FirstOrDefault()?.value ?? 0;
        
        // With FreeSpinsAmount 500, two out-of-line icons and value 100, the result is 500 - 200 =
        // 300. Without a free-spins feature the value is 0, so the whole amount is returned.
        return (long)(_spinProvider.Current.FreeSpinsAmount - allIcons.Count * value);
    }
}
