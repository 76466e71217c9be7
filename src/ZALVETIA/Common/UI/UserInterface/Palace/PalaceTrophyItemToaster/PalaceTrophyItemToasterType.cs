/*
 * Two toaster kinds; InProgress is value 0 and so is the default.
 */
namespace ZALVETIA.Common.UI.UserInterface.Palace.PalaceTrophyItemToaster
{
    public enum PalaceTrophyItemToasterType
    {
        InProgress,
        Completed
    }
}
