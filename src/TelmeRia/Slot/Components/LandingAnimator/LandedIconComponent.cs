/*
 * Rebuilds icon animations from an icon model for the given icon ids. For each icon, the named
 * repeated animation is merged into one parallel action, which is stored under that name, under
 * the empty name and as a looping "repeated" action; each additional animation name is merged and
 * stored under its own name. An icon with nothing to merge for a name is left unchanged for that
 * name.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Components.LandingAnimator
{
  internal class LandedIconComponent : SlotComponent
  {
    protected readonly IList<int> _iconIndexes;
    protected readonly string _repeatedAnimName;
    protected readonly string[] _additionalAnimations;

    public LandedIconComponent(IList<int> iconIndexes, string repeatedAnimName, params string[] additionalAnimations)
    {
      _iconIndexes = iconIndexes;
      _repeatedAnimName = repeatedAnimName;
      _additionalAnimations = additionalAnimations;
    }

    public override void Initialize()
    {
      foreach (var iconIndex in _iconIndexes)
        ProcessIcon(iconIndex, MachineEnvironment.IconModel);
    }

    protected void ProcessIcon(int iconId, IIconModel iconModel)
    {
      GameComponent icon = iconModel.Icon(iconId);
      CollectWinActions(icon, _repeatedAnimName);
      
      foreach (var additionalAnimation in _additionalAnimations)
        CollectAnticipationActions(icon, additionalAnimation);
    }


    protected virtual void CollectAnticipationActions(GameComponent icon, string animationName)
    {
      var parallelAction = icon.CollectParallelAction(animationName);

      if (parallelAction is EmptyIntervalAction)
        return;

      // The existing entry is removed before the merged action is added under the same name.
      icon.RemoveAction(animationName);
      icon.AddAction(animationName, parallelAction);
    }

    protected virtual void CollectWinActions(GameComponent icon, string animationName)
    {
      var parallelAction = icon.CollectParallelAction(animationName);

      if (parallelAction is EmptyIntervalAction)
        return;

      icon.RemoveAction(animationName);
      icon.AddAction(animationName, parallelAction);

      // The same merged action is also stored under the empty name.
      icon.RemoveAction(string.Empty);
      icon.AddAction(string.Empty, parallelAction);

      icon.RemoveAction("repeated");
      // The looping variant wraps the same merged action in a RepeatInterval.
      icon.AddAction("repeated", new RepeatInterval(parallelAction));
    }
  }
}
