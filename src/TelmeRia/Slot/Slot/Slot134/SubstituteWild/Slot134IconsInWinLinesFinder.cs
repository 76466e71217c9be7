/*
 * Finds the positions on the current stop response's win lines that show any of the requested
 * icons. Initialize must run first to record the reel count and the state machine. FindIcons takes
 * the position indexes of every win line, drops duplicates, turns each into a reel and row, and
 * keeps those whose view icon was asked for.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot134.SubstituteWild
{
    public class Slot134IconsInWinLinesFinder : IIconsFinder
    {
        private int _reelCount;
        
        protected IGameStateMachine<SpinResponse> _gameStateMachine;
        
        protected virtual SpinResponse Response => _gameStateMachine.Stop.CurrentResponse;

        /// <summary>
        /// A single win line on a bonus or scatter response counts as no win, so FindIcons returns
        /// an empty array.
        /// </summary>
        protected virtual bool IsNoWin => WinLines == null || WinLines.Count == 0 || WinLines.Count == 1 && (Response.IsBonus || Response.IsScatter);

        protected List<Line> WinLines => Response?.WinLines;
        
        public void Initialize(MachineEnvironment machineEnvironment)
        {
            IReelsConfig reelsConfig = machineEnvironment.ReelEngine.ReelConfig;
            _reelCount = reelsConfig.ReelCount;
            _gameStateMachine = machineEnvironment.ReelsGame.GameEnvironment.GetGameStateMachine<IGameStateMachine<SpinResponse>>();
        }
        
        public virtual IList<IconIndex> FindIcons(params int[] icons)
        {
            if (IsNoWin || icons.Length == 0)
            {
                return new IconIndex[0];
            }

            return WinLines.SelectMany(line => line.IconsIndexes)
                .Distinct()
                .Select(GetIconIndex)
                .Where(iconIndex => icons.Contains(iconIndex.DrawableIndex)).ToArray();
        }

        private IconIndex GetIconIndex(int icon)
        {
            // Indexes run across the reels first, then down the rows. With 5 reels, index 7 is
            // reel 2, row 1.
            int reelIdx = icon % _reelCount;
            int lineIdx = icon / _reelCount;
            int drawableIconId = Response.ViewReels[reelIdx][lineIdx];

            return new IconIndex(reelIdx, lineIdx, drawableIconId);
        }
    }
}
