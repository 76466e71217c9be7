/*
 * Second rolling offer popup, initialized asynchronously and updated with a state and string-keyed
 * images.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.Model.BenefitIcons;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons;
using ZALVETIA.Common.UI.UserInterface.Progress;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Models;

namespace ZALVETIA.Common.UI.UserInterface.RollingOfferPP
{
    public interface IRollingOfferV2Popup: IRollingOfferBase
    {
        /// <summary>
        /// Options are made through the passed factory. It receives benefit and tooltip controllers
        /// plus a token, and returns a dynamic option control asynchronously.
        /// </summary>
        Task PostInitialize(RollingOfferV2DataDto data, int state,
            Func<IBenefitsController, IBenefitsTooltipController, CancellationToken,
                Task<RollingOfferDynamicOptionUiControl>> createDynamicOptionAsync, CancellationToken token);

        void UpdateOptions(int state, IDictionary<string, WebImageNode> images);
    }
}
