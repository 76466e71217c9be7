/*
 * Adds a looping variant for the "scatter_wild" landing animation on top of the inherited
 * anticipation actions, while other animation names keep only the base behaviour.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot147.LandingAnimators {

  internal class Slot147LandedIconComponent : LandedIconComponent {

    public Slot147LandedIconComponent(IList<int> iconIndexes, string repeatedAnimName, params string[] additionalAnimations) :
      base(iconIndexes, repeatedAnimName, additionalAnimations) {
    }

    protected override void CollectAnticipationActions(GameComponent icon, string animationName) {
      base.CollectAnticipationActions(icon, animationName);

      if (animationName != "scatter_wild")
        return;

      // An EmptyIntervalAction means the icon has nothing to play under that name, so no repeat is
      // installed.
      var action = icon.CollectParallelAction(animationName);
      if (action is EmptyIntervalAction)
        return;

      // Any earlier repeat is removed first, so the icon keeps a single looping action under
      // "scatter_wild_repeated".
      icon.RemoveAction("scatter_wild_repeated");
      icon.AddAction("scatter_wild_repeated", new RepeatInterval(action));
    }
  }
}
