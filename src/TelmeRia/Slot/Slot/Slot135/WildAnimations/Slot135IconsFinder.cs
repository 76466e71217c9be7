/*
 * Finds the positions of given icon ids in the current stop response, but only when reel 2
 * contains icon 15. The view reels are read from the game state machine's stop state on each
 * access, so Initialize must run first and results always follow the latest response. GetWildList
 * scans every reel and row and returns one IconIndex per matching cell.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;

namespace TelmeRia.Slot.Slot.Slot135.WildAnimations
{
    internal class Slot135IconsFinder : IIconsFinder
    {
        private IGameStateMachine<SpinResponse> _gameStateMachine;

        /// <summary>
        /// This property reads the current response on each access rather than caching it.
        /// </summary>
        private List<List<int>> ViewReels => _gameStateMachine.Stop.CurrentResponse.ViewReels;

        public virtual IList<IconIndex> FindIcons(params int[] icons)
        {
            // Without icon 15 on reel 2, no icons are reported and an empty list is returned.
            if (!ViewReels[2].Contains(15))
            {
                return new List<IconIndex>();
            }

            return GetWildList(icons);
        }

        public void Initialize(MachineEnvironment machineEnvironment)
        {
            _gameStateMachine =
                machineEnvironment.ReelsGame.GameEnvironment.GetGameStateMachine<IGameStateMachine<SpinResponse>>();
        }

        protected List<IconIndex> GetWildList(params int[] iconsForSubstitute)
        {
            var icons = new List<IconIndex>();
            for (var reelNo = 0; reelNo < ViewReels.Count; reelNo++)
            {
                for (var lineNo = 0; lineNo < ViewReels[reelNo].Count; lineNo++)
                {
                    // Cells are visited reel by reel, row by row. Example: icons {19, 20} with
                    // reel 0 = [5, 19, 7] adds IconIndex(0, 1, 19, true).
                    var iconId = ViewReels[reelNo][lineNo];
                    if (iconsForSubstitute.Contains(iconId))
                    {
                        icons.Add(new IconIndex(reelNo, lineNo, iconId, true));
                    }
                }
            }

            return icons;
        }
    }
}
