using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot199.Models;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
    /// <summary>
    /// Provides convention for parsing spin response to <see cref="MarketModel"/>
    /// </summary>
    internal interface IMarketDataProviderComponent
    {
        /// <summary>
        /// Current Market model
        /// </summary>
        MarketModel CurrentModel { get; }

        /// <summary>
        /// Parse spin reponse to <see cref="MarketModel"/> and if it possible update current model.
        /// </summary>
        /// <param name="spinResponse">Spin response to parse</param>
        /// <returns>Try</returns>
        bool TryUpdateModel(SpinResponse spinResponse);

        /// <summary>
        /// Parse collect reponse to <see cref="MarketModel"/> and if it possible update current model.
        /// </summary>
        /// <param name="collectResponse">Collect response to parse</param>
        /// <returns>Try</returns>
        bool TryUpdateModel(FarmCollectResponse collectResponse);

    }
}
