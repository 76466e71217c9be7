namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Default slot parameters of a machine whose resources follow the separated convention.
    /// </summary>
    public class SeparatedResourceSlotParams : DefaultGraphicsSlotParams
    {
        public override IResourceNameConvention CreateResourceConvention()
        {
            return new SeparatedResourceNameConvention();
        }
    }
}
