/*
 * Three stamp card view states, with Default as 0 and the default value.
 */
namespace ZALVETIA.Common.UI.UserInterface.Popups.StampCard
{
    public enum StampCardUiState
    {
        Default = 0,
        Card = 1,
        NoCard = 2
    }
}
