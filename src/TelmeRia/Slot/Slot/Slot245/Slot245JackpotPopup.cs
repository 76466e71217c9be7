/*
 * Jackpot popup scene whose show state name combines the jackpot id and multiplier.
 */
namespace TelmeRia.Slot.Slot.Slot245
{
  using Monosyne.Scene.V3;
  using TelmeRia.Slot.Components.PopupsComponents;
  using Slots.Common.Scene.Resources.Slot;

  [SlotResource("slot/popups/jackpot/scene.object")]
  public class Slot245JackpotPopup : JackpotPopupWithMultiplierV3
  {
    public Slot245JackpotPopup(ContainerNode node)
      : base(node)
    {
    }

    /// <summary>
    /// For example, JackpotId 2 with JackpotMultiplier 3 gives "win_2_x3".
    /// </summary>
    protected override string GetShowState() => "win" + string.Format("_{0}_", this.JackpotId) + string.Format("x{0}", this.JackpotMultiplier);
  }
}
