/*
 * Tracks the hit count and prize value of each symbol for MiniGame101. Initialize stores base
 * values with the last saved multiplier divided out. Readin counts each parsed result and records
 * any multiplier above 1, and GetValues applies the current multiplier again when values are
 * requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Slots.Common.API.Model.Machine;
using Slots.Common.SlotMachine.MiniGame;

namespace TelmeRia.Minigame.Minigame.MiniGame101
{
    internal class MiniGame101WinProgress : MiniGameWinProgress
    {
        private readonly int[] _values;
        public int GetMultiplayer => _multiplayer;
        private int _multiplayer = 1;

        public MiniGame101WinProgress(int stepsCount) : base(stepsCount)
        {
            _values = new int[stepsCount];
        }

        public List<int> GetValues()
        {
            // Stored values [10,20] with a multiplier of 3 give [30,60]; until Readin sees a
            // multiplier above 1, the stored values are returned unscaled.
            return _values.Select(x => _multiplayer * x).ToList();
        }
        
        public override int GetStep(IMiniGameWinResult win)
        {
            // Results with no step slot report step 0 instead of indexing past the array.
            if (win.Id >= _steps.Length)
            {
                return 0;
            }
            return base.GetStep(win);
        }

        public void Initialize(BonusLevelResponse response)
        {
            var multipliers = response.GetAdditionalValueList<int>( "MULTIPLIERS" );
            // Uses the most recent saved multiplier, or 1 when none were saved.
            var last = multipliers != null && multipliers.Count > 0 ? multipliers[multipliers.Count - 1] : 1;
            for (int i = 0; i < _values.Length; i++)
            {
                // The cast applies before integer division, so 45 with a last multiplier of 2
                // stores 22. response.values needs at least as many entries as there are steps.
                _values[i] = (int) response.values[i] / last;
            }
        }
        
        public override IMiniGameWinResult Readin(BonusLevelResponse response)
        {
            MiniGame101WinResult result = MiniGame101WinResult.Parse((int)response.levelAmount);
            // A symbol result adds a hit to its own slot, a wild (Add) adds one to every slot, and
            // any other result leaves the counts unchanged.
            if (result.Id < _steps.Length)
            {
                _steps[result.Id] += 1;
            }
            
            else if (result.Type == MinigameEngine.Infrastructure.Messaging.MessageResult.Add)
            {
                for (int i = 0; i < _steps.Length; i++)
                {
                    _steps[i] += 1;
                }
            }
            
            // Multipliers of 1 or less leave the previous multiplier in force.
            if (response.multiplayer > 1)
            {
                _multiplayer = response.multiplayer;
            }
            
            return result;
        }
    }
}
