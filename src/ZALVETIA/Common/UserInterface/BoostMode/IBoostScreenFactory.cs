/*
 * Boost mode screen factory contract in which each method asynchronously creates one popup: the
 * benefits popup, the boost lost message, or the tutorial.
 */
using System.Threading.Tasks;
using ZALVETIA.Common.Model.BenefitIcons;
using ZALVETIA.Common.Model.BoostMode;
using ZALVETIA.Common.Model.BoostMode.Model;
using ZALVETIA.Common.UserInterface.BenefitIcons;
using ZALVETIA.Common.UserInterface.BoostMode.BenefitsPopupItems;
using ZALVETIA.Common.UserInterface.BoostMode.Tutorial;
using ZALVETIA.Common.UserInterface.Popups;
using Slots.Common.API.Model.BoostMode;
using Slots.Common.API.Model.SkuData;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.BoostMode
{
    public interface IBoostScreenFactory
    {
        /// <summary>
        /// Takes every value the benefits popup needs, with price and duration passed as strings
        /// and the extra picks and treat points SKU data passed as objects.
        /// </summary>
        Task<IBenefitsPopup> BoostBenefitsPopupAsync(IBenefitIconsController iconsController, double trsMultiplier, int userLevel, string price, string durationHours, int pageId, double purchaseAmount, int extraPicksAmount, int skipMissionCardAmount, long craftingPackageId, int collectiblesPackageId, NewExtraPicksSkuData newExtraPicksSkuData, TreatPointsSkuData treatPointsSku);
        Task<IGenericPopup> BoostLostMessagePopupAsync();
        Task<BoostTutorialPopup> BoostTutorialPopupAsync();
    }
}
