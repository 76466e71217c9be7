/*
 * Builds the start parameters for the minigame that this slot launches as its bonus.
 * GetStartParams copies several values into a StartParams14 object: the restore flag, the
 * clear-screen setting, the starting round, the line count, the sub-game id, the restored room
 * choice, the user level, the scene version and the footer setting. The bonus lobby entries come
 * from a helper that prefers the current spin result over the last saved one.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.Presenters.Models;
using TelmeRia.Minigame.Minigame.MiniGame14;
using TelmeRia.Slot.Components;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using ContentSystem.Scenes;

namespace TelmeRia.Slot.Slot.Slot14
{
    internal class Slot14StartBonusComponent : StateMachineStartBonusComponent
    {
        public Slot14StartBonusComponent() : base(true)
        {
        }

        /// <summary>
        /// The bonusId argument is not read. The result depends only on isRestored and the
        /// component's current state.
        /// </summary>
        protected override MinigameStartParams GetStartParams(bool isRestored, int bonusId = -1)
        {
            return new StartParams14
            {
                IsRestored = isRestored,
                ClearScreen = _isClearScreen,
                StartRound = _responseWrapper.GameResponse.bonusLevel,

                LinesCount = _gameFeatureManager.LinesCount,
                SubGameId = _gameInfo.gameSubTypeId,
                BonusLobbyInfo = GetBonusGameInfos(),
                RestoreSubGameId = _responseWrapper.GameResponse.lastSpinResult.bonusChoosenRoom,
                UserLevel = _responseWrapper.GameResponse.userLevel.level,

                SceneVersion = SceneVersion.V2,

                ShowFooter = MachineEnvironment.SlotParams.ShowFooterInMiniGame,
            };
        }

        /// <summary>
        /// The current spin's lobby info is used when it exists. Otherwise the method falls back to
        /// the game response's last spin result. It returns null if neither has lobby info.
        /// </summary>
        private List<BonusGameInfo> GetBonusGameInfos()
        {
            if (_responseWrapper.SpinResult != null && _responseWrapper.SpinResult.bonusLobbyInfo != null)
                return _responseWrapper.SpinResult.bonusLobbyInfo.bonusGameInfo;
            return _responseWrapper.GameResponse.lastSpinResult?.bonusLobbyInfo?.bonusGameInfo;
        }
    }
}
