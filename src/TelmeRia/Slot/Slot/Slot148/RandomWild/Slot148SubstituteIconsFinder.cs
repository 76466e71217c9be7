/*
 * Finds the view cells of the current stop response whose icons are in
 * Slot148Constants.IconsForRandomWildFeature. It returns an empty array when the spin has no
 * qualifying win. Initialize must run first to cache the reel count and the game state machine
 * whose Stop state supplies the response.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using TelmeRia.Shared.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.Slot.Slot148.RandomWild
{
    public class Slot148SubstituteIconsFinder:IIconsFinder
    {
        private int _reelCount;
        private IGameStateMachine<SpinResponse> _gameStateMachine;
        protected virtual SpinResponse Response => _gameStateMachine.Stop.CurrentResponse;
        private List<Line> WinLines => Response?.WinLines;

        /// <summary>
        /// A spin counts as no win when it has no win lines, or only one line on a bonus or scatter
        /// response; &amp;&amp; binds tighter than ||.
        /// </summary>
        private bool IsNoWin => WinLines==null ||  WinLines.Count == 0 ||  WinLines.Count == 1 && (Response.IsBonus || Response.IsScatter);


        public void Initialize(MachineEnvironment machineEnvironment)
        {
            _reelCount = machineEnvironment.ReelEngine.ReelConfig.ReelCount;
            _gameStateMachine = machineEnvironment.ReelsGame.GameEnvironment.GetGameStateMachine<IGameStateMachine<SpinResponse>>();
        }

        public virtual IList<IconIndex> FindIcons(params int[] icons)
        {
            if (IsNoWin)
            {
                return new IconIndex[0];
            }

            return Enumerable.Range(0, 15)
                .Select(GetIconIndex)
                .Where(IsIconForRandomWild)
                .ToArray();
        }

        private bool IsIconForRandomWild(IconIndex icon)
        {
            return Slot148Constants.IconsForRandomWildFeature.Contains(icon.DrawableIndex);
        }

        private IconIndex GetIconIndex(int position)
        {
            var reel = position % _reelCount;
            var line = position / _reelCount;
            var iconValue = Response.ViewReels[reel][line];
            return new IconIndex(reel, line, iconValue);
        }
    }



}
