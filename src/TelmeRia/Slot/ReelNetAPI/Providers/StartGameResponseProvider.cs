using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.ReelNetAPI.Providers
{
    /// <summary>
    /// Turns the server's start-game reply into the game's one: the last spin, and the reels shown
    /// when the machine opens and those it spins through, kept line by line as the server sends them ([line][reel]),
    /// and the bet levels offered.
    /// </summary>
    public class StartGameResponseProvider : IStartGameProvider<Slots.Common.API.Model.Machine.StartGameResponse>
    {
        public virtual StartGameResponse ConvertObject(Slots.Common.API.Model.Machine.StartGameResponse gameResponse)
        {
            var response = new StartGameResponse();
            Map(gameResponse, response);
            return response;
        }

        public virtual void Map(Slots.Common.API.Model.Machine.StartGameResponse source, StartGameResponse target)
        {
            var lastSpin = source.lastSpinResult;
            target.SpinResponse = SpinResponseProvider.ToInternalSpinResponse(lastSpin);
            target.InitialReels = lastSpin.viewReels.Select(line => line.ToList()).ToList();
            target.ViewReels = target.SpinResponse.ViewReels;
            target.SpinedReels = source.spinedReels;
            target.CurrentFreeSpins = lastSpin.freeSpins;
            target.HasBonus = lastSpin.bonus && !source.bonusGameCompleted;
            target.ProceedEvaluation = lastSpin.proceedEvaluation;
            target.LinesCount = lastSpin.linesCount;
            target.Paytable = (source.payTable ?? new List<Slots.Common.API.Model.Machine.PaytableItem>())
                .ToDictionary(item => item.id, item => new PayTableItem(item.id, null, item.prizes.Select(prize => (int)prize).ToList()));
            target.GameFeatures = source.gameFeatures.Select(feature => new GameFeatureModel
            {
                Id = feature.id, LevelId = feature.levelId, Value = feature.value, Type = Enum.Parse<GameFeatureType>(feature.type),
            }).ToList();
        }
    }
}
