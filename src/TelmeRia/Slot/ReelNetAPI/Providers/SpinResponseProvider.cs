/*
 * Converts the server's SpinGameResponse, or a bare SpinResult, into the game's SpinResponse.
 * ConvertObject and the static ToInternalSpinResponse both funnel into MapSpinResult. Only Map
 * adds the win type, which is read from the outer reply. Null server lists become empty lists, and
 * ToReels transposes the visible icon grid.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;
using SuperStack = TelmeRia.Core.ReelNetAPI.SuperStack;

namespace TelmeRia.Slot.ReelNetAPI.Providers
{
    /// <summary>
    /// Turns the server's spin reply into the game's spin response. The server lists the visible
    /// icons line by line ([line][reel]); the game keeps them reel by reel ([reel][line]).
    /// </summary>
    public class SpinResponseProvider : IProvider<SpinGameResponse, SpinResponse>
    {
        public virtual SpinResponse ConvertObject(SpinGameResponse obj)
        {
            var response = new SpinResponse();
            Map(obj, response);
            return response;
        }

        /// <summary>
        /// Because this method is virtual, a subclass can map extra fields after calling it.
        /// </summary>
        public virtual void Map(SpinGameResponse source, SpinResponse target)
        {
            MapSpinResult(source.spinResult, target);
            target.WinType = (source.winType ?? string.Empty).ParseValuedEnum(ExtraWinType.None);
        }

        /// <summary>
        /// Builds a response from a spin result alone; WinType is not set here, so it keeps the
        /// value a new SpinResponse starts with.
        /// </summary>
        public static SpinResponse ToInternalSpinResponse(SpinResult spinResult)
        {
            var response = new SpinResponse();
            MapSpinResult(spinResult, response);
            return response;
        }

        private static void MapSpinResult(SpinResult source, SpinResponse target)
        {
            target.ViewReels = ToReels(source.viewReels);
            target.WinLines = (source.winLines ?? new List<WinLineResult>())
                .Select(line => new Line { LineIndex = line.lineId, IconsIndexes = line.icons, IsScatter = line.scatter })
                .ToList();
            target.CurrentFreeSpins = source.freeSpins;
            target.TotalFreeSpins = source.totalFreeSpins;
            // FreeSpins.Count repeats freeSpins, the same value stored in CurrentFreeSpins.
            target.FreeSpins = new FreeSpin { Count = source.freeSpins };
            target.FreeSpinsAmount = source.freeSpinsAmount;
            target.freeSpinModeId = source.freeSpinModeId;
            target.IsBonus = source.bonus;
            target.BonusRoom = source.bonusChoosenRoom;
            target.IsScatter = source.scatter;
            target.ScatterType = source.scatterType;
            // A missing bet object maps to a bet value of 0 instead of throwing.
            target.Bet = new Bet { Value = source.bet?.value ?? 0 };
            target.AverageBet = source.averageBet;
            target.LinesCount = source.linesCount;
            target.WinAmount = source.winAmount;
            target.CollapsingWinAmount = source.collapsingWinAmount;
            target.miniGameId = source.minigameId;
            target.MiniGamePoolSize = source.minigamePoolSize;
            target.ProgressiveStates = source.progressiveStates;
            // The alias at the top makes SuperStack mean the game's type, so the server type is
            // written in full here; each stack keeps its positions, lead icon and multiplier.
            target.SuperStacks = (source.superStacks ?? new List<Slots.Common.API.Model.Machine.SuperStack>())
                .Select(stack => new SuperStack { IconPositions = stack.positions, WinIcon = stack.leadIconId, Multiplier = stack.multiplier })
                .ToList();
            target.ProceedEvaluation = source.proceedEvaluation;
            target.RandomEventMultiplier = source.randomEventMultiplier;
            target.ReSpinCount = source.reSpinCount;
            target.GameStage = source.gameStage;
            target.BrokenTilesPosition = source.brokenTilesPosition;
            // A null features list gives an empty list; each feature keeps its trigger type and
            // values.
            target.Features = (source.features ?? new List<SpinFeature>())
                .Select(feature => new FeatureMessage { TriggerType = feature.triggerType, Values = feature.values })
                .ToList();
        }

        /// <summary>
        /// Two lines of five icons become five reels of two icons.
        /// </summary>
        private static List<List<int>> ToReels(List<List<int>> lines)
        {
            // A missing or empty grid yields zero reels.
            if (lines == null || lines.Count == 0)
            {
                return new List<List<int>>();
            }

            // The reel count comes from the first line, and reel r collects icon r of every line,
            // so lines [[7,3,9],[2,5,1]] give reels [[7,2],[3,5],[9,1]]. Every line must hold at
            // least as many icons as the first, or the indexing throws
            // ArgumentOutOfRangeException.
            return Enumerable.Range(0, lines[0].Count)
                .Select(reel => lines.Select(line => line[reel]).ToList())
                .ToList();
        }
    }
}
