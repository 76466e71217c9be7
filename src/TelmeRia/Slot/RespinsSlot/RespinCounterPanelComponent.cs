namespace TelmeRia.Slot.RespinsSlot
{
    /// <summary>
    /// A respin counter panel named by a plain respin counter convention.
    /// </summary>
    public class RespinCounterPanelComponent : RespinCounterPanelComponent<IRespinCounterNameConvention>
    {
        public RespinCounterPanelComponent(IRespinCounterNameConvention nameConvention)
            : base(nameConvention)
        {
        }
    }
}
