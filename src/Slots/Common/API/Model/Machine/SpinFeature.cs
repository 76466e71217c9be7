namespace Slots.Common.API.Model.Machine
{
    public class SpinFeature
    {
        public string triggerType { get; set; }
    }
}
