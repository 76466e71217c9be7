/*
 * Gives the respin counter panel its scene node names and state names. The update state reuses the
 * recovery state, and no update sound is named.
 */
namespace TelmeRia.Slot.Slot.Slot245
{
  using TelmeRia.Slot.RespinsSlot;
  using TelmeRia.Slot.Slot.Slot137.Respins;

  public class Slot245RespinCounverNameConvention :
    ISlot137RespinCounterNameConvention,
    IRespinCounterNameConvention
  {
    public string PanelName => "respin_panel";

    public string CounterTextName => "respin_txt";

    public string PanelShowState => "spend";

    public string PanelHideState => "hide";

    public string PanelRecoveryState => "recycle";

    public string PanelCompletedState => "Default";

    /// <summary>
    /// Updating plays the same "recycle" state as recovery.
    /// </summary>
    public string PanelUpdateState => this.PanelRecoveryState;

    public string PanelUpdateSoundName => string.Empty;
  }
}
