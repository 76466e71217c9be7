/*
 * Drives a multi-level tower with one level item per multiplier, on scene nodes level_0, level_1
 * and so on. _currentIndex is the level marked current, or -1 when none is. Spin data moves the
 * marker, to MaxLevelIndex on a jackpot, or resets the tower when the index is negative. GetPrize
 * pays the current level's prize unless a jackpot is active or no level is reached.
 */
using System.Collections.Generic;
using TelmeRia.PririTix;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot159.Towers
{
    public class Slot159TowerItem : ITowerItem
    {
        private const int InitialIndex = -1;
        
        private int _currentIndex;
        private readonly List<Slot159LevelItem> _levels = new List<Slot159LevelItem>();

        public Slot159TowerItem(ControlNode towerScene, Slot159TowerInitData data, long bet)
        {
            InitializeLevels(towerScene, data, bet);
            ProcessLevelsAnimation(data);
        }
        
        public void ChangeBet(long bet)
        {
            foreach(var level in _levels)
            {
                level.ChangeBet(bet);
            }
        }
        
        public void ProcessSpinData(Slot159TowerSpinData data)
        {
            // An overflowing spin leaves every level as it is.
            if (data.IsOverflow)
            {
                return;
            }
            
            var index = data.IsJackpotActive ? data.MaxLevelIndex : data.CurrentLevelIndex; 
            
            ProcessLevelsAnimation(index);
        }

        public double GetPrize(bool isJackpotActive)
        {
            // With a jackpot active the jackpot tower pays instead, so this tower returns 0.
            if (isJackpotActive || _currentIndex == InitialIndex)
            {
                return 0;
            }

            return _levels[_currentIndex].Prize;
        }

        public void Reset()
        {
            foreach (var level in _levels)
            {
                level.Reset();
            }

            _currentIndex = InitialIndex;
        }
        
        private void InitializeLevels(ControlNode towerScene, Slot159TowerInitData data, long bet)
        {
            // i indexes both the scene ids and the multipliers, so the scene needs a level_i node
            // for every multiplier.
            for (var i = 0; i < data.Multipliers.Count; ++i)
            {
                var levelScene = towerScene.FindById<ControlNode>($"level_{i}");
                var level = PostConstructionFactory.Create(()
                    => new Slot159LevelItem(levelScene, data.Multipliers[i]), bet);
                
                _levels.Add(level);
            }
        }

        private void ProcessLevelsAnimation(Slot159BaseTowerData data)
        {
            // At construction every level below the restored index is set active and that index is
            // marked current. For example, index 2 activates levels 0 and 1 and marks level 2.
            _currentIndex = data.CurrentLevelIndex;
            
            if (_currentIndex < 0)
            {
                return;
            }
            
            for (var i = 0; i < _currentIndex; ++i)
            {
                _levels[i].SetActive();
            }
            
            _levels[_currentIndex].SetCurrent();
        }

        private void ProcessLevelsAnimation(int index)
        {
            // An unchanged index means there is nothing to animate.
            if (index == _currentIndex)
            {
                return;
            }

            if (index < 0)
            {
                // Reset also sets _currentIndex to -1, and the line below then stores the negative
                // index.
                Reset();
            }
            else
            {
                IncreaseTowerLevel(index);
            }
            
            _currentIndex = index;
        }

        private void IncreaseTowerLevel(int index)
        {
            // Only the previously current level switches to active before the new one is marked.
            // For example, going from 2 to 4 touches levels 2 and 4 only.
            if (_currentIndex >= 0)
            {
                _levels[_currentIndex].SetActive();
            }
            
            _levels[index].SetCurrent();
        }
    }
}
