/*
 * Provides two watermark operations. The first removes watermarks from the engine at the positions
 * of the current response's dynamic icons, and only while the denomination feature is active. The
 * second passes the active or inactive state on to the state provider without any checks.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Watermarks;
using TelmeRia.Slot.Slot.Slot137.Watermarks;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot270.Watermark
{
    public class Slot270WatermarkController
    {
        private readonly WatermarkEngineController<Slot270WaterItem> _watermarkEngineController;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IGraphicsSlotParams _slotParams;
        private readonly Slot270WatermarkStateProvider _watermarkStateProvider;
        private readonly IDenominationFeatureStateProvider _featureSateProvider;

        public Slot270WatermarkController(WatermarkEngineController<Slot270WaterItem> watermarkEngineController,
            IResponseProvider<SpinResponse> responseProvider, IGraphicsSlotParams slotParams,
            Slot270WatermarkStateProvider watermarkStateProvider, IDenominationFeatureStateProvider featureSateProvider)
        {
            _watermarkEngineController = watermarkEngineController;
            _responseProvider = responseProvider;
            _slotParams = slotParams;
            _watermarkStateProvider = watermarkStateProvider;
            _featureSateProvider = featureSateProvider;
        }

        public void RemoveWatermarksFromReels()
        {
            // With the feature off, nothing is removed, even if the response has dynamic icons.
            if (!_featureSateProvider.IsDenominationFeatureActive())
            {
                return;
            }
            
            // Positions are mapped to a reel and line with the reel count, the same mapping used
            // when watermarks are set, so removal hits the same points. An empty icon list removes
            // nothing.
            _responseProvider.Current.GetDynamicIcons()
                .Select(i => i.position)
                .ForEach(i =>
                {
                    var index = i.GetIndex(_slotParams.ReelCount);
                    var point = new Point(index.Reel, index.Line);
                    _watermarkEngineController.Engine.RemoveWatermark(point);
                });
        }

        /// <summary>
        /// The new state is applied the next time the state provider returns a watermark node.
        /// </summary>
        public void SetWatermarkState(bool isFeatureActive)
        {
            _watermarkStateProvider.SetWatermarkState(isFeatureActive);
        }
    }
}
