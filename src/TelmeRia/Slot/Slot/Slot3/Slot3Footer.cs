/*
 * Extends a footer so callers can replace the free-spins label text directly on its text renderer
 * node.
 */
using System;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Slot.Common;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot4;
using Monosyne.Scene.V3;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot3
{
  internal class Slot3Footer : CleopatraFooter
  {
    public Slot3Footer(bool autoSpinEnabled, IEventAggregator eventAggregator)
      : base(autoSpinEnabled, eventAggregator)
    {
    }

    /// <summary>
    /// Null text throws ArgumentNullException, and the cast throws InvalidCastException unless
    /// FreeSpinsText is a TextRendererNode.
    /// </summary>
    public void SetFreeSpinsText(string text)
    {
      ((TextRendererNode)SlotFooter.FreeSpinsText).TextLineRenderer.Text = text ?? throw new ArgumentNullException(nameof (text));
    }
  }
}
