namespace TelmeRia.Shared.Slot.RespinsSlot.Info.Popups
{
    /// <summary>
    /// The respins info popup's parameters: it shows nothing the spin gives.
    /// </summary>
    public class InfoReSpinDto
    {
    }
}
