using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Scene.V3;

namespace Slots.Common.MachinePurchase
{
    /// <summary>
    /// Builds the widget of a purchase's machine feature benefits into the holder.
    /// </summary>
    public interface IMachineFeaturesBenefitWidgetFactory
    {
        Task<IMachineFeatureWidgetController> CreateWidgetControllerAsync(ContainerNode holder,
            IList<MachineFreeSpinsBenefitInfo> benefits);
    }
}
