/*
 * Prepares the animation actions for a given set of reel icons. On Initialize each listed icon is
 * fetched from the icon model and its actions are rebuilt. The collected "anticipation" animation
 * is registered under the empty name and, wrapped in a RepeatInterval, under "repeated". The
 * collected "anim" animation is registered under its own name.
 */
using System.Collections.Generic;
using TelmeRia.Core.Reel.Icons;
using TelmeRia.Slot.Components;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Adapters;

namespace TelmeRia.Slot.Slot.Slot113
{
    class Slot113AnticipatorIconComponent : SlotComponent
    {
        private readonly IList<int> _iconIndexes;

        public Slot113AnticipatorIconComponent(IList<int> iconIndexes)
        {
            _iconIndexes = iconIndexes;
        }

        public override void Initialize()
        {
                foreach (var iconIndex in _iconIndexes)
                {
                    var icon = MachineEnvironment.IconModel.Icon(iconIndex);

                    CollectAnticipationActions(icon, "anticipation");
                    CollectWinActions(icon, "anim");
                }
        }

        /// <summary>
        /// Each name is removed before it is added, so an action already registered under that name
        /// is replaced. The empty-name entry and the repeated entry share one collected action.
        /// </summary>
        private void CollectAnticipationActions(GameComponent icon, string animationName)
        {
            var action = icon.CollectParallelAction(animationName);
            icon.RemoveAction(string.Empty);
            icon.AddAction(string.Empty, action);

            icon.RemoveAction("repeated");
            icon.AddAction("repeated", new RepeatInterval(action));
        }

        private void CollectWinActions(GameComponent icon, string animationName)
        {
            var action = icon.CollectParallelAction(animationName);
            icon.RemoveAction(animationName.ToString());
            icon.AddAction(animationName, action);
        }
    }
}
