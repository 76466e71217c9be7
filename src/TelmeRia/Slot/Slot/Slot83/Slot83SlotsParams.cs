/*
 * Configures Slot83 to use version 3 scenes, hide the footer during mini games, and treat the
 * Wild, ExpandingWild and Magic icons as wilds.
 */
namespace TelmeRia.Slot.Slot.Slot83 {
  using System.Collections.Generic;
  using TelmeRia.Slot.SlotCommon;
  using ContentSystem.Scenes;
  using ReelsEngine;

  class Slot83SlotsParams : DefaultGraphicsSlotParams {
    public Slot83SlotsParams() {
      SceneVersion = SceneVersion.V3;
      ShowFooterInMiniGame = false;
      WildIcons = new List<IconDescr> {
        new IconDescr((int)WellKnownIcons.Wild),
        new IconDescr((int)WellKnownIcons.ExpandingWild),
        new IconDescr((int)WellKnownIcons.Magic)
      };
    }
  }
}
