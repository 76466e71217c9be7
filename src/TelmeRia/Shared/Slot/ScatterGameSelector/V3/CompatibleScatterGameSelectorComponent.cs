using Slots.Common.StagesBase;

namespace TelmeRia.Shared.Slot.ScatterGameSelector.V3
{
    /// <summary>
    /// The scatter choice of the machines written before the V3 selector (80, 83): the V3 selector, with the
    /// popup and button configuration each machine gives.
    /// </summary>
    public class CompatibleScatterGameSelectorComponent : ScatterGameSelectorComponent
    {
        public CompatibleScatterGameSelectorComponent(IStageHolder stageHolder) : base(stageHolder)
        {
        }
    }
}
