/*
 * Configures the Slot82 machine to use version 3 scenes and to treat the Wild and Super icons as
 * wilds.
 */
namespace TelmeRia.Slot.Slot.Slot82 {
  using System.Collections.Generic;
  using TelmeRia.Slot.SlotCommon;
  using ContentSystem.Scenes;
  using ReelsEngine;

  public class Slot82Params : DefaultGraphicsSlotParams {
    public Slot82Params() {
      WildIcons = new List<IconDescr> {
        new IconDescr((int)WellKnownIcons.Wild),
        new IconDescr((int)WellKnownIcons.Super),
      };
      SceneVersion = SceneVersion.V3;
    }
  }
}
