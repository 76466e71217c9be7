/*
 * Points the cheat area at the first icons holder. The placeholder template is the icons holder
 * name followed by "_0".
 */
#nullable disable
using TelmeRia.Slot.CheatArea;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot200
{
  internal class Slot200MultiEngineReelsTouchAreaComponent : MultiEngineReelsTouchAreaComponent
  {
    public Slot200MultiEngineReelsTouchAreaComponent(int cheatIconHolderIndex)
      : base(cheatIconHolderIndex)
    {
    }

    protected override string CheatAreaPlaceholderTemplate
    {
      get
      {
        // For example, a holder name of "holder" gives "holder_0".
        return $"{this.MachineEnvironment.SlotParams.ResourceConvention.IconsHolderName}_0";
      }
    }
  }
}
