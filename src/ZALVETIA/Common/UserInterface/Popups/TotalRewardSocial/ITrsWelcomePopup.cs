/*
 * Declares a welcome popup returning bool, with orientation and back-navigation support, set up
 * from a status, a view flag and a name.
 */
using ZALVETIA.Common.UserInterface;
using Slots.Common.Managers.TotalRewardSocial;
using Slots.Common.Navigation;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UserInterface.Popups.TotalRewardSocial
{
    public interface ITrsWelcomePopup 
        : IPopupV3<bool>,
        IChangeOrientationSupport,
        INavigationBackSupport
    {
        void Init(TrsStatusType status, bool newTrsView, string name);
    }
}
