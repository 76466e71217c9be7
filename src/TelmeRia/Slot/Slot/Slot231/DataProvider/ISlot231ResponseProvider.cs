using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot231.DataProvider
{
    /// <summary>
    /// Gives slot 231's view of the current and previous spin responses.
    /// </summary>
    public interface ISlot231ResponseProvider : IResponseProvider<Slot231Response>
    {
    }
}
