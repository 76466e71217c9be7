using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot;

namespace TelmeRia.Shared.Slot.ReponseModifiers
{
    /// <summary>
    /// The reverse of a dynamic-icon substitution (Slot256's modifier puts the substitute on the reels and
    /// records the original in a DYNAMIC_ICON feature): puts each DYNAMIC_ICON feature's icon id back on the
    /// view reels at its position, so the reels stop on the dynamic icons that the machine then turns.
    /// </summary>
    public class ReverseDynamicIconModifier<TResponse> : IResponseModifier<TResponse>
        where TResponse : SpinResponse
    {
        public void Modify(TResponse current, TResponse previous)
        {
            foreach (var index in current.GetDynamicIconIndexes())
                current.ViewReels[index.Reel][index.Line] = index.DrawableIndex;
        }
    }
}
