/*
 * Maps a ScatterMiniGameMessage onto a ScatterResponse. ConvertObject creates an empty response
 * and delegates to Map, which assigns every field it handles, so Map can also refill an existing
 * response.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.ReelNetAPI.Providers
{
    /// <summary>
    /// Turns the server's scatter mini game answer into the game's scatter response, field by field.
    /// </summary>
    public class ScatterGameResponseProvider : IScatterGameProvider<ScatterMiniGameMessage>
    {
        public ScatterResponse ConvertObject(ScatterMiniGameMessage obj)
        {
            var response = new ScatterResponse();
            Map(obj, response);
            return response;
        }

        public void Map(ScatterMiniGameMessage source, ScatterResponse target)
        {
            target.Choose = source.choose;
            target.InnerChoice = source.innerChoice;
            // A missing possibleWins list becomes an empty list, so this mapping never leaves
            // PossibleWins null.
            target.PossibleWins = source.possibleWins ?? new List<long>();
            // Each server item becomes a new ScatterInfo, and a null scatterInfos yields an empty
            // list rather than null.
            target.ScatterInfos = (source.scatterInfos ?? new List<ScatterInfoItem>())
                .Select(info => new ScatterInfo
                {
                    Id = info.id,
                    ProgressiveMultiplier = info.progressiveMultiplier,
                    FreeSpinsMultiplier = info.freeSpinsMultiplier,
                    FreeSpinCount = info.freeSpinCount,
                    ReSpinCount = info.reSpinCount,
                    Bonus = info.bonus,
                    BetMultiplier = info.betMultiplier,
                    ActiveGameZones = info.activeGameZones,
                })
                .ToList();
            target.ProgressivePrize = source.progressivePrize;
            target.JackpotWon = source.jackpotWon;
            target.ProceedEvaluation = source.proceedEvaluation;
            target.TotalWin = source.totalWin;
            target.AverageBet = source.averageBet;
            // A null winType is parsed as an empty string, with ExtraWinType.None passed as the
            // default value.
            target.WinType = (source.winType ?? string.Empty).ParseValuedEnum(ExtraWinType.None);
        }
    }
}
