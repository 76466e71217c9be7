/*
 * Booster control that only takes an amount as a long.
 */
namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2.Templates.Components.Boosters
{
    public interface IPoBoosterUiControl
    {
        void SetAmount(long amount);
    }
}
