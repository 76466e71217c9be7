/*
 * Praise component whose animation, once the base has created it, is drawn at order 10.
 */
namespace TelmeRia.Slot.Slot.Slot83.Praise {
  using TelmeRia.Slot.Components.Praise;

  public class Slot83PraiseComponent : PraiseComponent {
    private const int AnimationDrawOrder = 10;

    protected override void CreateAnimation() {
      base.CreateAnimation();
      Animation.DrawOrder = AnimationDrawOrder;
    }
  }
}
