/*
 * Benefit icon factory contract that asynchronously builds, with cancellation, a dictionary keyed
 * by boostable feature from the boost info and an icons container. The caller chooses the icon
 * type T, which must be a UiControl implementing IBoostableFeatureIcon.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using ZALVETIA.Common.Model.BenefitIcons;
using ZALVETIA.Common.Model.BoostMode;
using ZALVETIA.Common.Model.BoostMode.Model;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.BoostMode;
using Slots.Common.Screen;
using Slots.Common.StagesBase;
using System.Threading;

namespace ZALVETIA.Common.UserInterface.BenefitIcons
{
   public interface IBenefitIconFactory
   {
      Task<Dictionary<BoostableFeature, T>> CreateFeatureDictionary<T>(BoostInfo boostInfo, ContainerNode iconsContainer, CancellationToken token) where T : UiControl, IBoostableFeatureIcon;      
   }
}
