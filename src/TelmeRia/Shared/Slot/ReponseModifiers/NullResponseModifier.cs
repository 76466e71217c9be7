using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.ReponseModifiers
{
    /// <summary>
    /// The modifier of a machine whose spin responses need no change: it leaves them as they come.
    /// </summary>
    public class NullResponseModifier : IResponseModifier<SpinResponse>
    {
        public void Modify(SpinResponse current, SpinResponse previous)
        {
        }
    }
}
