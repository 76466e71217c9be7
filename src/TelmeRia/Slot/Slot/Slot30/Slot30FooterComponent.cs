/*
 * When a scatter ends with neither a bonus nor free spins, the footer leaves scatter mode and
 * SkipIdle is cleared before the base handling runs. Bonus scatters go straight to the base
 * handling.
 */
using TelmeRia.Slot.Common;
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.Slot.Slot30
{
  public class Slot30FooterComponent : FooterWithGameStateMachine
  {
    protected override void ScatterFinished()
    {
      var scatterResponse = GameStateMachine.Scatter.CurrentResponse;
      if (scatterResponse.IsBonus)
      {
        base.ScatterFinished();
        return;
      }

      if (scatterResponse.FreeSpins.Count == 0)
      {
        _footer.SetScatterMode(false);
        SkipIdle = false;
      }

      base.ScatterFinished();
    }
  }
}
