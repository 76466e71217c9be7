using System.Collections.Generic;
using System.Linq;
using Slots.Common.API.Model.Machine;
using TelmeRia.Minigame;

namespace Slots.Common.SlotMachine.MiniGame
{
    /// <summary>
    /// A minigame's collect counters, one a symbol type: each pick read in (Readin) may step them; the step of
    /// a win is its type's counter. Written from MiniGame101WinProgress and MiniGame125's WinProgress.
    /// </summary>
    public abstract class MiniGameWinProgress
    {
        protected readonly int[] _steps;

        protected MiniGameWinProgress(int stepsCount)
        {
            _steps = new int[stepsCount];
        }

        /// <summary>
        /// A copy of the counters.
        /// </summary>
        public List<int> GetSteps()
        {
            return _steps.ToList();
        }

        public virtual int GetStep(IMiniGameWinResult win)
        {
            return _steps[win.Id];
        }

        public abstract IMiniGameWinResult Readin(BonusLevelResponse response);
    }
}
