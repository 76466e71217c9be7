using System.Threading.Tasks;

namespace Slots.Common.SlotUi.FeatureBlast
{
    /// <summary>
    /// The tooltip of the feature blast panel; each call completes when its animation has played.
    /// </summary>
    public interface IFeatureBlastTooltipItem
    {
        Task ShowTooltipAsync();

        Task HideTooltipAsync();
    }
}
