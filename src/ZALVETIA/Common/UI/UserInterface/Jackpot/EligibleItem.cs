/*
 * Holds the callback and scene nodes for one jackpot eligibility entry: an action, button text,
 * pool text and a tooltip node, all fixed at construction.
 */
using System;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.Jackpot
{
  public class EligibleItem
  {
    public Action ButtonStateAction { get; }
    public BitmapTextNode ButtonText { get; }
    public BitmapTextNode PoolText { get; }
    public ControlNode TooltipObject { get; }

    /// <summary>
    /// Starts true and is the only settable member, so callers can later mark the entry
    /// unavailable.
    /// </summary>
    public bool IsAvailable { get; set; } = true;

    public EligibleItem(
      Action buttonStateAction,
      BitmapTextNode buttonText,
      BitmapTextNode poolText,
      ControlNode tooltipObject)
    {
      ButtonStateAction = buttonStateAction;
      ButtonText = buttonText;
      PoolText = poolText;
      TooltipObject = tooltipObject;
    }
  }
}
