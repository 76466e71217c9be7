/*
 * Rewrites the view reels of a spin response when a re-spin feature moves to a new game stage. It
 * replaces low icon ids with the icon configured for the stage just left. It keeps the last stage
 * it processed, so each stage change is applied at most once.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;

namespace TelmeRia.Slot.Slot.Slot199
{
    public class Slot199ResponseReelsModifier : IResponseModifier<SpinResponse>
    {
        private readonly Slot199ReSpinsConfig _reSpinsConfig;
        private readonly ReSpinsActivityEngineDetector _reSpinsActivityEngineDetector;

        private int _lastProcessedGameStage;

        public Slot199ResponseReelsModifier(
            Slot199ReSpinsConfig reSpinsConfig,
            ReSpinsActivityEngineDetector reSpinsActivityEngineDetector)
        {
            _reSpinsConfig = reSpinsConfig;
            _reSpinsActivityEngineDetector = reSpinsActivityEngineDetector;
        }

        public void Modify(SpinResponse current, SpinResponse previous)
        {
            // The first response seen while re-spins are active only records its stage, so no
            // replacement runs on entry.
            if (_reSpinsActivityEngineDetector.IsActive(current.ViewReels, current, previous) &&
                _lastProcessedGameStage == 0)
            {
                _lastProcessedGameStage = current.GameStage;
                return;
            }
            
            // With no re-spins left, or at stage 0 or 1, the stage is recorded and the reels stay
            // untouched.
            if (current.ReSpinCount == 0 || current.GameStage <= 1)
            {
                _lastProcessedGameStage = current.GameStage;
                return;
            }

            var currentGameStage = current.GameStage;
            // Workaround for reconnect
            if (_lastProcessedGameStage == currentGameStage)
            {
                return;
            }

            var colorConfigurationForMagicTransformation = _reSpinsConfig.ReSpinModeColorIconsReplaceMapping;
            // Uses the replacement icon of the stage being left; for example, reaching stage 3
            // reads the entry for 2. When there is no entry, the stage is not recorded.
            var previousGameStage = currentGameStage - 1;
            if (!colorConfigurationForMagicTransformation.ContainsKey(previousGameStage))
            {
                return;
            }

            _lastProcessedGameStage = currentGameStage;
            var previousColorScheme = colorConfigurationForMagicTransformation[previousGameStage];

            current.ViewReels.For((reels, reel, line) => SwapIcons(reels, reel, line, previousColorScheme));
        }

        public void SwapIcons(List<List<int>> reels, int reel, int line, int iconToSwap)
        {
            // Only icon ids below UpdateIconLineId are replaced; ids at or above it keep their
            // value.
            if (reels[reel][line] < _reSpinsConfig.UpdateIconLineId)
            {
                reels[reel][line] = iconToSwap;
            }
        }
    }
}
