/*
 * Widens the stacked-addition check so that icons 3 to 6 and their partners 13 to 16 count as
 * animated for each other, on top of whatever the base accepts.
 */
namespace TelmeRia.Slot.Slot.Slot82 {
  using System.Collections.Generic;
  using System.Linq;
  using TelmeRia.Core;
  using TelmeRia.Slot.Components.Stack;
  using ReelsEngine;

  public class Slot82StackedAdditionAnim : StackedAdditionAnim {
    private readonly Dictionary<int, int> _stackedIcons = new Dictionary<int, int> {
      {3, 13},
      {4, 14},
      {5, 15},
      {6, 16},
    };

    public Slot82StackedAdditionAnim(ReelEngine reelsEngine, List<int> wilds) : base(reelsEngine, wilds) {
    }

    /// <summary>
    /// The pairing works in both directions: stackedIcon 4 animates icon 14, and stackedIcon 14
    /// animates icon 4.
    /// </summary>
    protected override bool IsAnimatedIcon(int icon, int stackedIcon) {
      if (base.IsAnimatedIcon(icon, stackedIcon))
        return true;

      if (_stackedIcons.ContainsKey(stackedIcon)) {
        return icon == _stackedIcons[stackedIcon];
      }

      if (_stackedIcons.ContainsValue(stackedIcon)) {
        return icon == _stackedIcons.FirstOrDefault(x => x.Value == stackedIcon).Key;
      }
      return false;
    }
  }
}
