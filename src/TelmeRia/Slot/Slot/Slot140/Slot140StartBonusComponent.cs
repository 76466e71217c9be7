/*
 * Builds the start parameters for Slot140's progressive minigame from the inherited clear-screen
 * flag, game sub-type, line count and bet feature. StartRound is always 0, and scenes are V3.
 */
using ContentSystem.Scenes;
using TelmeRia.Slot.Slot.Slot122;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot140
{
    internal class Slot140StartBonusComponent : Slot122StartBonusComponent
    {
        /// <summary>
        /// isRestored is copied as it is, while StartRound stays 0 even when a restored game is
        /// being started.
        /// </summary>
        protected override MinigameStartParams GetStartParams(bool isRestored, int bonusId = -1)
        {
            return new MinigameStartParams
            {
                IsRestored = isRestored,
                ClearScreen = _isClearScreen,
                ProgressiveBonus = new ProgressiveBonus(_gameInfo.gameSubTypeId),
                StartRound = 0,
                LinesCount = _gameFeatureManager.LinesCount,
                Bet = _gameFeatureManager.Feature,
                SceneVersion = SceneVersion.V3
            };
        }
    }
}
