/*
 * Drives the single-level jackpot tower. It builds level 0 from the first cumulative multiplier
 * and holds an anticipation state while the level index is 11 or higher. It marks the level
 * current when the jackpot is active. _isAnticipated mirrors the posted scene state, so
 * anticipation and default events are posted only when the state changes. Reset returns the level,
 * the scene and the flag to default together, and GetPrize pays only when the caller reports the
 * jackpot active.
 */
using Monosyne.Scene.V3;
using static Monosyne.Ext.NodeExtensions;
using TelmeRia.PririTix;

namespace TelmeRia.Slot.Slot.Slot159.Towers
{
    public class Slot159JackpotTowerItem : ITowerItem
    {
        private const int LevelIndex = 0;
        /// <summary>
        /// Because the base data subtracts one, index 11 corresponds to server progress 12.
        /// </summary>
        private const int AnticipationIndex = 11;
        private const string AnticipationState = "anticipation";
        
        private Slot159LevelItem _level;

        private ControlNode _towerScene;
        private bool _isAnticipated;

        public Slot159JackpotTowerItem(ControlNode towerScene, Slot159TowerInitData data, long bet)
        {
            // InitializeLevel sets _towerScene, which ProcessAnticipation posts to, so
            // InitializeLevel must run first.
            InitializeLevel(towerScene, data, bet);
            ProcessAnticipation(IsAnticipationActive(data));
        }

        public void ChangeBet(long bet)
        {
            _level.ChangeBet(bet);
        }

        public void ProcessSpinData(Slot159TowerSpinData data)
        {
            // Anticipation is turned off on the spin where the jackpot becomes active, and the
            // level is marked current instead.
            var isAnticipationActive = IsAnticipationActive(data) && 
                                       !data.IsJackpotActive;
            
            ProcessAnticipation(isAnticipationActive);

            if (data.IsJackpotActive)
            {
                _level.SetCurrent();
            }
        }

        public double GetPrize(bool isJackpotActive)
        {
            // When there is no jackpot the tower pays nothing, whatever the level's prize.
            if (!isJackpotActive)
            {
                return 0;
            }

            return _level.Prize;
        }
      
        public void Reset()
        {
            _level.Reset();
            _towerScene.PostStateMachineEvent("default");
            _isAnticipated = false;
        }

        private void InitializeLevel(ControlNode towerScene, Slot159TowerInitData data, long bet)
        {
            _towerScene = towerScene;
            var levelScene = towerScene.FindById<ControlNode>($"level_{LevelIndex}");
            
            // The level is created through PostConstructionFactory with the bet, and its
            // PostConstruction(bet) sets the first prize. data.Multipliers needs at least one
            // entry here.
            _level = PostConstructionFactory.Create(() =>
                new Slot159JackpotLevelItem(levelScene, data.Multipliers[LevelIndex]), bet);
        }
        
        private void ProcessAnticipation(bool isAnticipationActive)
        {
            if (isAnticipationActive)
            {
                TurnOnAnticipation();
            }
            else
            {
                TurnOffAnticipation();
            }
        }
        
        private bool IsAnticipationActive(Slot159BaseTowerData data)
        {
            return data.CurrentLevelIndex >= AnticipationIndex;
        }

        private void TurnOnAnticipation()
        {
            // The guard keeps repeated spins at or above index 11 from posting anticipation again.
            if (!_isAnticipated)
            {
                _towerScene.PostStateMachineEvent(AnticipationState);
                _isAnticipated = true;
            }
        }
        
        private void TurnOffAnticipation()
        {
            if (_isAnticipated)
            {
                _towerScene.PostStateMachineEvent("default");
                _isAnticipated = false;
            }
        }
    }
}
