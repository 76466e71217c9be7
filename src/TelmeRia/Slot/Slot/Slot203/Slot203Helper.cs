/*
 * Stateless helpers for icon lookup, progressive-state filtering and the bonus-lock test.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot203
{
    public class Slot203Helper
    {
        public int WrongIconIndex => -1;

        public int GetWildIconIndex(int[][] icons, int iconId)
        {
            // Returns the first group holding the id: for [[1, 2], [5]] and id 5 it returns 1; no
            // match gives -1.
            for (int i = 0; i < icons.Length; i++)
            {
                if (icons[i].Contains(iconId))
                {
                    return i;
                }
            }

            return WrongIconIndex;
        }

        public IList<ProgressiveState> GetProgressStates(
            IList states, int[] ids)
        {
            // Input order is kept; states must actually be a List<ProgressiveState> for the cast
            // to succeed.
            return (states as List<ProgressiveState>)
                .Where(x => ids.Contains(x.id)).ToList();
        }

        public bool IsGoblinBonusLocked(SpinResponse response)
        {
            return response.GameStage == 0;
        }
    }
}
