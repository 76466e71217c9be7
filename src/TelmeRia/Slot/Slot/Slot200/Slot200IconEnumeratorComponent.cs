/*
 * Supplies random icon functions per engine. Engine 0 gets ids starting at FirstIndexAfterWild,
 * and every other engine gets a fixed id of 20.
 */
#nullable disable
using System;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Reels;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot200
{
  internal class Slot200IconEnumeratorComponent : MultiEngineIconEnumeratorComponent
  {
    private const int FirstIndexAfterWild = 3;
    private const int AvailableIconsCount = 8;

    private int GetIcon(int index)
    {
      // When Next(8) yields 0 to 7, the id falls in 3 through 10; for example, 0 gives 3 and 7
      // gives 10.
      return FirstIndexAfterWild + Random.Next(AvailableIconsCount);
    }

    /// <summary>
    /// The index argument is ignored.
    /// </summary>
    private int GetEmptyIcon(int index)
    {
      return 20;
    }

    protected override Func<int, int> GetIconsRandomFunc(int index)
    {
      if (index == 0)
      {
        // first engine (reels)
        return GetIcon;
      }
      
      return GetEmptyIcon;
    }
  }
}
