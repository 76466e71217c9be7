using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Common.Denomination
{
    /// <summary>
    /// A denomination panel element's two animations: lit, for a bet that reaches it, and dimmed.
    /// </summary>
    public class AnimElement
    {
        public AbstractIntervalAction ActiveAnimation { get; }

        public AbstractIntervalAction DimmedAnimation { get; }

        public AnimElement(AbstractIntervalAction activeAnimation, AbstractIntervalAction dimmedAnimation)
        {
            ActiveAnimation = activeAnimation;
            DimmedAnimation = dimmedAnimation;
        }
    }
}
