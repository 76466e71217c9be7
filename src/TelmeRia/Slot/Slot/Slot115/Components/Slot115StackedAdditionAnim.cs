/*
 * Feeds the base stacked-addition animation a view grid in which every icon id, except the first
 * super stack's lead icon id, is remapped through Slot115Utils.CorrectIconId.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Slot.Components.Stack;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot115.Components
{
    public class Slot115StackedAdditionAnim : StackedAdditionAnim
    {
        public Slot115StackedAdditionAnim(ReelEngine reelsEngine, List<int> wilds) : base(reelsEngine, wilds)
        {
        }

        public override void SetLastResponse(SpinResult response)
        {
            if (response != null)
            {
                _viewReels = CorrectIconId(response);
                // Win lines are replaced only when both super stacks and win lines are present;
                // otherwise the previous _winLines stay in place.
                if (response.superStacks != null && response.winLines != null)
                {
                    _winLines = response.winLines;
                }
            }
        }

        /// <summary>
        /// Rewrites response.viewReels in place and returns that same list, so anything else
        /// reading the response afterwards sees corrected ids. It reads superStacks[0], so
        /// superStacks must be non-null and non-empty here.
        /// </summary>
        private List<List<int>> CorrectIconId(SpinResult response)
        {
            foreach (var reel in response.viewReels)
            {
                for (var i = 0; i < reel.Count; i++)
                {
                    var iconId = reel[i];
                    if (iconId != response.superStacks[0].leadIconId)
                    {
                        reel[i] = Slot115Utils.CorrectIconId(iconId);
                    }
                }
            }
            return response.viewReels;
        }
    }
}
